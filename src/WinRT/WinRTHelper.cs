using System;
using System.Linq;
using System.Reflection;

namespace TordeRel.WinRT
{
    /// <summary>
    /// Type reflection that GenericEqualityComparer uses, in one place for the WinRT API.
    /// </summary>
    public static class WinRTHelper
    {
        public static bool IsValueType(Type type)
        {
            return type.GetTypeInfo().IsValueType;
        }

        public static bool IsPrimitive(Type type)
        {
            return type.GetTypeInfo().IsPrimitive;
        }

        public static bool IsEnum(Type type)
        {
            return type.GetTypeInfo().IsEnum;
        }

        /// <summary>
        /// The method of that name whose parameter types are exactly the given ones, else null.
        /// </summary>
        public static MethodInfo GetMethod(Type type, string name, BindingFlags flags, params Type[] parameterTypes)
        {
            // Parameter types must match exactly and in order, so a method taking a base type does
            // not match; of several matches, the first GetMethods returns is taken.
            return type.GetMethods(flags).FirstOrDefault(method => method.Name == name
                && method.GetParameters().Select(parameter => parameter.ParameterType).SequenceEqual(parameterTypes));
        }

        public static Delegate CreateDelegate(Type delegateType, MethodInfo method)
        {
            return method.CreateDelegate(delegateType);
        }
    }
}
