/*
 * Requires view models to raise property-change notifications either by a name string or by a
 * lambda expression.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DalveTro.Mvvm
{
    public interface IBaseViewModel : INotifyPropertyChanged
    {
        void NotifyPropertyChanged(string propertyName);
        void NotifyPropertyChanged(Expression<Func<object>> expression);
    }
}
