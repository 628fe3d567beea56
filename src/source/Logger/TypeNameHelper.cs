/*
 * Builds a readable name for a type. It drops the backtick arity suffix and can prefix the
 * namespace or the declaring types. It can also append generic arguments, formatting each one by
 * the same rules in a recursive call.
 */
using System;
using System.Linq;

namespace Jalvavik.Api.Logger;

internal static class TypeNameHelper
{
    public static string GetTypeDisplayName(Type type, bool fullName, bool includeGenericParameterNames,
        bool includeGenericParameters, char nestedTypeDelimiter)
    {
        // Generic parameters only show by name when asked, so an open Dictionary<,> with names off
        // renders "Dictionary<,>".
        if (type.IsGenericParameter)
            return includeGenericParameterNames ? type.Name : string.Empty;

        // "List`1" becomes "List".
        var name = type.Name.Split('`')[0];
        if (fullName && type.IsNested)
            name = GetTypeDisplayName(type.DeclaringType, true, false, false, nestedTypeDelimiter) + nestedTypeDelimiter + name;
        else if (fullName && !string.IsNullOrEmpty(type.Namespace))
            name = type.Namespace + "." + name;

        if (!includeGenericParameters || !type.IsGenericType)
            return name;

        // With fullName, Dictionary<string,int> becomes
        // "System.Collections.Generic.Dictionary<System.String,System.Int32>", joined with no
        // space.
        var arguments = type.GetGenericArguments().Select(argument => GetTypeDisplayName(argument, fullName,
            includeGenericParameterNames, includeGenericParameters, nestedTypeDelimiter));
        return name + "<" + string.Join(",", arguments) + ">";
    }
}
