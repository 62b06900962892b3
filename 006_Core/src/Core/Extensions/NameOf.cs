using System;
using System.Linq.Expressions;

namespace Core.Extensions
{
    /// <summary>
    /// Имя свойства типа из лямбда-выражения.
    /// </summary>
    public static class NameOf<T>
    {
        public static string Property<TProperty>(Expression<Func<T, TProperty>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
