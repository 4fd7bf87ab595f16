/*
 * Reflection and call-stack helpers: one test checks whether an object's or type's class chain
 * includes a given type, another finds the element type of a single-argument generic collection,
 * and a third checks whether the current call stack holds a named method declared in the caller's
 * class. The object overload of IsFromBaseType passes its runtime type to the Type overload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace landaRex
{
    public class CommonUtil
    {
        public static bool IsFromBaseType(Type baseType, object obj)
        {
            if (baseType == null || obj == null)
                return false;

            Type type = obj.GetType();
            return IsFromBaseType(baseType, type);
        }

        public static bool IsFromBaseType(Type baseType, Type obj)
        {
            if (baseType == null || obj == null)
                return false;

            Type t = obj;
            // Walks from the type itself up through BaseType until null, so interfaces never
            // match; for string and object the loop checks string, then object, and returns true.
            while (t != null)
            {
                if (baseType.Equals(t))
                    return true;
                else
                    t = t.BaseType;
            }
            return false;
        }

        /// <summary>
        /// item type of a generic collection
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Type GetGenericCollectionItemType(Type type)
        {
            if (type.IsGenericType)
            {
                Type[] genericTypeArgs = type.GetGenericArguments();
                // List<int> gives [int] and implements ICollection<int>, so int is returned;
                // Dictionary<K,V> has two arguments and ArrayList is not generic, so both give
                // null.
                if (genericTypeArgs.Length == 1 && typeof(System.Collections.Generic.ICollection<>).MakeGenericType(genericTypeArgs).IsAssignableFrom(type))
                    return genericTypeArgs[0];
            }
            return null;
        }

        /// <summary>
        /// <para> checks if the supplied StackFrame was called by the owner of the supplied method</para>
        /// </summary>
        /// <param name="callerStackFrame"></param>
        /// <param name="methodName"></param>
        /// <returns>Returns True if the caller stackframe was called by the method with the supplied name in its owner</returns>
        public static bool IsCalledFromOwnerMethod(StackFrame callerStackFrame, string methodName)
        {
            try
            {
                if (callerStackFrame == null || methodName == null || methodName.Equals(string.Empty))
                    return false;

                // Matching compares only simple type names, so equally named classes in different
                // namespaces also count.
                StackTrace st = new StackTrace(true);
                if (st == null)
                    return false;

                StackFrame[] sfs = st.GetFrames();
                if (sfs != null && sfs.Length > 0)
                {
                    for (int i = 0; i < sfs.Length; i++)
                    {
                        StackFrame sf = sfs[i];
                        if (sf != null && sf.GetMethod().Name.Equals(methodName) && sf.GetMethod().DeclaringType.Name.Equals(callerStackFrame.GetMethod().DeclaringType.Name))
                            return true;
                    }
                }
            }
            catch { }
            // Reached when nothing matched or when any lookup threw and was swallowed.
            return false;
        }
    }
}
