// Stand-in for the Boo.Lang runtime that GameMain and GrayLight import: only RuntimeServices.Coerce.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type type)
		{
			return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		}
	}
}
