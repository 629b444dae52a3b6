// Stand-in for the host framework's property helper (Ralsatra.ApplicationFramework.Foundation.Utility): the name of a
// property taken from a lambda, so that property names are checked by the compiler.
using System;
using System.Linq.Expressions;

namespace Ralsatra.ApplicationFramework.Foundation.Utility
{
    public static class PropertyHelper
    {
        /// <summary>The name of the property the expression reads, e.g. <c>GetPropertyName((WorklistTO w) =&gt; w.Name)</c> is "Name".</summary>
        public static string GetPropertyName<T>(Expression<Func<T, object>> expression)
        {
            var body = expression.Body;
            var conversion = body as UnaryExpression;
            if (conversion != null && (conversion.NodeType == ExpressionType.Convert || conversion.NodeType == ExpressionType.ConvertChecked))
            {
                body = conversion.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not read a property.", "expression");
            }

            return member.Member.Name;
        }
    }
}
