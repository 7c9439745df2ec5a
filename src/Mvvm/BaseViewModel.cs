/*
 * Base class for view models that raises PropertyChanged either from a property name string or
 * from a lambda such as () => Name, with the member name read from the expression tree.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DalveTro.Mvvm
{
    public abstract class BaseViewModel : IBaseViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void NotifyPropertyChanged(Expression<Func<object>> expression)
        {
            MemberExpression memberExpression = null;
            // A value-type member boxed to object arrives wrapped in a Convert node, so its
            // operand is unwrapped; a reference-type member arrives as a plain MemberAccess.
            switch (expression.Body.NodeType)
            {
                case ExpressionType.Convert:
                    memberExpression = ((UnaryExpression)expression.Body).Operand as MemberExpression;
                    break;
                case ExpressionType.MemberAccess:
                    memberExpression = expression.Body as MemberExpression;
                    break;
            }
            // Any other body, such as a method call or a constant, has no member to name and is
            // rejected.
            if (memberExpression == null)
            {
                throw new ArgumentException("Not a property or field", "expression");
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
        }
    }
}
