// Stand-in for MvvmLight's GalaSoft.MvvmLight.ViewModelBase (MvvmLightLibs is not served by NuGet here):
// only the members the project calls.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace GalaSoft.MvvmLight
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var body = propertyExpression.Body is UnaryExpression unary ? unary.Operand : propertyExpression.Body;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)body).Member.Name));
        }
    }
}
