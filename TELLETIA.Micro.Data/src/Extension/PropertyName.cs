using System;
using System.Linq.Expressions;

namespace TELLETIA.Micro.Data.Extension
{
	/// <summary>
	/// This class does nifty reflection to get the name of a property and return it as a string
	/// Use the static method "GetPropertyName" to get the property name
	/// </summary>
	public abstract class PropertyName
	{
		/// <summary>
		/// Gets the name of the property
		/// </summary>
		/// <typeparam name="T">The type of the property</typeparam>
		/// <param name="propertyExpression">The expression</param>
		/// <returns>The name of the property as a string</returns>
		public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
		{
			// Only a plain member access works, such as () => Foo. Any other expression body gives
			// null and then a NullReferenceException on the next line.
			var memberExpression = propertyExpression.Body as MemberExpression;
			return memberExpression.Member.Name;
		}
	}
}
