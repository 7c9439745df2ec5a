/*
 * Adds a Content property and empty OnShow and OnExit hooks to the base view model, raising a
 * change notification only when Content changes to an unequal value.
 */
using System.Linq.Expressions;

namespace DalveTro.Mvvm
{
    public abstract class BaseViewModel2 : BaseViewModel, IBaseViewControl
    {
        private object _content;
        public virtual void OnShow() { }
        public virtual void OnExit() { }

        public virtual object Content
        {
            get => _content;
            set
            {
                if (!Equals(_content, value))
                {
                    _content = value;
                    NotifyPropertyChanged(() => Content);
                }
            }

        }
    }
}
