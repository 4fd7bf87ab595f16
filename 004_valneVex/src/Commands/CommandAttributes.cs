using System;

namespace valneVex.Commands
{
    /// <summary>
    /// Names the static method that gives a command's label.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class CommandLabelAttribute : Attribute
    {
        private readonly string mMethodName;

        public CommandLabelAttribute(string methodName)
        {
            mMethodName = methodName;
        }

        public string MethodName
        {
            get { return mMethodName; }
        }
    }

    /// <summary>
    /// Names the static method that tells whether a command can be executed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class CanBeExecutedAttribute : Attribute
    {
        private readonly string mMethodName;

        public CanBeExecutedAttribute(string methodName)
        {
            mMethodName = methodName;
        }

        public string MethodName
        {
            get { return mMethodName; }
        }
    }
}
