/*
 * Finds command classes by reflection and wraps each one in a CommandEntry, which calls optional
 * static methods on that class by name. CommandEntryBuilder loads the types of the assemblies in
 * Globals.ProjectAssemblies into a static array, keeps the ones that derive from Command at any
 * depth, and looks entries up by class name. CommandEntry searches for each hook, such as
 * CanBeExecuted or GetLabel, once and keeps the result in a MethodCache. It falls back to a fixed
 * default when the class has no such hook or the call throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using landaRex;
using System.Reflection;

namespace valneVex.Commands
{
	/// <summary>
	/// Both fields are static. Constructing another builder rescans the assemblies and replaces the
	/// list that every instance sees. GetDerivedClasses finds nothing until a builder has been
	/// constructed, because it reads the same array.
	/// </summary>
	public class CommandEntryBuilder
	{
		private static Type[] assemblyTypes;
		private static List<CommandEntry> commandEntryCollection;

		public CommandEntryBuilder()
		{
			assemblyTypes = GetTypes();
			commandEntryCollection = GetCmdEntries();
		}

		public void AddCmdEntry(CommandEntry uic)
		{
			if (commandEntryCollection == null)
				return;

			commandEntryCollection.Add(uic);
		}

		public CommandEntry FindCommandEntry(string identifier)
		{
			if (commandEntryCollection == null)
				return null;

			foreach (CommandEntry entry in commandEntryCollection)
			{
				// Compares only the class name without its namespace, ignoring case, and returns
				// the first match. Two command classes with the same name in different namespaces
				// cannot both be reached through this method.
				if (entry != null && StringUtil.EqualsNonCaseSensitive(entry.CmdType.Name, identifier))
					return entry;
			}

			return null;
		}
		#region static methods
		public List<CommandEntry> GetCmdEntries()
		{
			List<CommandEntry> cmdEntries = new List<CommandEntry>();

			if (assemblyTypes == null)
				return cmdEntries;

			foreach (Type type in assemblyTypes)
			{
				if (type == null)
					continue;

				// check whether the type is a child of class Command
				bool instanceOfCommand = false;
				Type baseType = type;
				// Walks up the base-type chain until Command or the top of the chain is reached,
				// so indirect subclasses count. For C : B : Command, the first pass compares B
				// with Command and the second pass compares Command and succeeds. Command itself
				// is never added, because only base types are compared.
				while (!instanceOfCommand && baseType.BaseType != null)
				{
					instanceOfCommand = instanceOfCommand || Object.Equals(baseType.BaseType, typeof(Command));
					baseType = baseType.BaseType;
				}

				if (instanceOfCommand)
				{
					try
					{
						// A type whose CommandEntry constructor throws is left out of the list.
						CommandEntry cmdEntry = new CommandEntry(type);
						cmdEntries.Add(cmdEntry);
					}
					catch
					{
						// do nothing, just continue to next caller type
					}
				}
			}
			return cmdEntries;
		}
		/// <summary>
		/// Performs the same chain walk as GetCmdEntries, but against any base type given by the
		/// caller.
		/// </summary>
		public static List<CommandEntry> GetDerivedClasses(Type baseType)
		{
			List<CommandEntry> cmdEntries = new List<CommandEntry>();

			if (assemblyTypes == null)
				return cmdEntries;

			foreach (Type type in assemblyTypes)
			{
				if (type == null)
					continue;

				// check whether the type is a child of the baseType
				bool instanceOfBaseType = false;
				Type searchType = type;
				while (!instanceOfBaseType && searchType.BaseType != null)
				{
					instanceOfBaseType = instanceOfBaseType || Object.Equals(searchType.BaseType, baseType);
					searchType = searchType.BaseType;
				}

				if (instanceOfBaseType)
				{
					try
					{
						CommandEntry cmdEntry = new CommandEntry(type);
						cmdEntries.Add(cmdEntry);
					}
					catch
					{
						// do nothing, just continue to next caller type
					}
				}
			}
			return cmdEntries;
		}
		private Type[] GetTypes()
		{
			List<Assembly> assemblies = Globals.ProjectAssemblies;
			// Returning null here makes both scans return empty lists.
			if (assemblies == null || assemblies.Count == 0)
				return null;

			Type[] assemTypes = null;
			foreach (Assembly assembly in assemblies)
			{
				if (assembly == null)
					continue;

				// Assembly.GetTypes throws ReflectionTypeLoadException if any type cannot be
				// loaded; the types that did load are kept and the missing ones stay null.
				Type[] curAssemTypes;
				try
				{
					curAssemTypes = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					curAssemTypes = e.Types;
				}
				int oldCount = 0;
				if (assemTypes != null)
					oldCount = assemTypes.Length;

				// For each assembly, the earlier result is copied and the new types are appended
				// starting at offset oldCount. Null entries are skipped, but their slots remain
				// null, which is why every scan tests for null types. Example: 3 types followed by
				// 2 types, one of them null, gives an array of length 5 with one null slot.
				Type[] combinedAssemTypes = new Type[oldCount + curAssemTypes.Length];
				if (assemTypes != null)
				{
					for (int count = 0; count < oldCount; ++count)
					{
						Type aType = assemTypes[count];
						if (aType == null)
							continue;

						combinedAssemTypes[count] = aType;
					}
				}

				if (curAssemTypes != null)
				{
					for (int count = 0; count < curAssemTypes.Length; ++count)
					{
						Type aType = curAssemTypes[count];
						if (aType == null)
							continue;

						combinedAssemTypes[oldCount + count] = aType;
					}
				}
				assemTypes = combinedAssemTypes;
			}
			return assemTypes;
		}
		#endregion
	}

	class MethodCache
	{
		private MethodInfo methodInfo;
		/// <summary>
		/// A search that finds nothing still sets WasSearched, because the Method setter runs with
		/// a null value, so the missing method is not searched for again.
		/// </summary>
		private bool wasSearched;

		public MethodInfo Method
		{
			get { return methodInfo; }
			set { methodInfo = value; wasSearched = true; }
		}

		public bool WasSearched
		{
			get { return wasSearched; }
		}
	}

	public class CommandEntry
	{
		#region member variables
		protected Type cmdType;
		/// <summary>
		/// While this is true, the hooks only search for and cache their method and then return
		/// their defaults without invoking anything. The constructor sets it to true around its
		/// warm-up calls.
		/// </summary>
		private bool initialize = true;

		private MethodCache mCanBeExecuted = new MethodCache();
		private MethodCache mCanAlwaysBeExecuted = new MethodCache();
		private MethodCache mGetLabel = new MethodCache();
		private MethodCache mGetIconName = new MethodCache();
		private MethodCache mGetIcon = new MethodCache();
		private MethodCache mGetStatusIcon = new MethodCache();
		private MethodCache mIsCommandGoalActive = new MethodCache();
		private MethodCache mGetCommandDropDownCollection = new MethodCache();
		private MethodCache mSetValidGenericTypes = new MethodCache();
		#endregion
		public Type CmdType
		{
			get { return cmdType; }
		}

		public CommandEntry(Type _cmdType)
		{
			cmdType = _cmdType;
			initialize = true;
			// Fills each cache once at construction, so later calls skip the reflection search.
			// SetValidGenericTypes is not included and does its search on its first call.
			CanAlwaysBeExecuted();
			CanBeExecuted(null);
			GetCommandDropDownCollection(null);
			GetIcon(null);
			GetIconName(null);
			GetLabel(null);
			GetStatusIcon(null);
			IsCommandGoalActive(null);
			initialize = false;
		}

		// looks for a static method with the given name AND parameter list (possible overloads are handled that way)
		private MethodInfo FindCommandMethodStatic(string methodName, List<Type> parameters)
		{
			// Parameter types must match exactly, in count and order. A hook declared with a base
			// or derived type of CommandContext is therefore not found. FlattenHierarchy lets
			// public static hooks inherited from a base class count, and the name match ignores
			// case.
			if (cmdType == null || parameters == null)
				return null;

			MethodInfo[] methodInfo = cmdType.GetMethods(BindingFlags.Static | BindingFlags.Public
					| BindingFlags.FlattenHierarchy);
			foreach (MethodInfo method in methodInfo)
			{
				if (method == null || !StringUtil.EqualsNonCaseSensitive(method.Name, methodName))
					continue;

				// check whether the parameter list of the given method fits to the commanded parameter list
				ParameterInfo[] parameterInfo = method.GetParameters();
				if (parameterInfo == null || parameterInfo.Length != parameters.Count)
					continue;

				bool isSameParameterList = true;
				for (int count = 0; count < parameters.Count; ++count)
				{
					if (parameters[count] == null || parameterInfo[count] == null
							|| !parameterInfo[count].ParameterType.Equals(parameters[count]))
					{
						isSameParameterList = false;
						break;
					}
				}

				if (isSameParameterList)
					return method;
			}
			return null;
		}

		#region API
		public bool CanBeExecuted(CommandContext cc)
		{
			try
			{
				// After construction, the command handler's context check must pass before the
				// class's own hook is asked. Without a handler instance the command is reported as
				// not executable. During construction this check is skipped.
				if (!initialize)
				{
					if (CommandHandler.GetInstance() == null
							|| !CommandHandler.GetInstance().CommandCanBeExecutedInContext(this, cc))
						return false;
				}

				// call static CanBeExecuted(cc), if possible
				if (!mCanBeExecuted.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					parameters.Add(typeof(CommandContext));
					mCanBeExecuted.Method = FindCommandMethodStatic("CanBeExecuted", parameters);
				}
				// A class without a CanBeExecuted hook counts as executable.
				if (mCanBeExecuted.Method == null || initialize)
					return true;

				object enabledAsObj = mCanBeExecuted.Method.Invoke(cmdType, new object[] { cc });
				if (enabledAsObj != null)
					return (bool)enabledAsObj;
				return true;
			}
			catch (Exception e)
			{
				// A hook that throws arrives wrapped in TargetInvocationException, so the box
				// shows that wrapper's message. After any failure the command is still treated as
				// executable.
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
				return true;
			}
		}

		public bool CanAlwaysBeExecuted()
		{
			try
			{
				// call static CanAlwaysBeExecuted(), if possible
				if (!mCanAlwaysBeExecuted.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					mCanAlwaysBeExecuted.Method = FindCommandMethodStatic("CanAlwaysBeExecuted", parameters);
				}
				// With no hook the result is false, and the call made during construction also
				// returns false.
				if (mCanAlwaysBeExecuted.Method == null || initialize)
					return false;

				object enabledAsObj = mCanAlwaysBeExecuted.Method.Invoke(cmdType, new object[] { });
				if (enabledAsObj != null)
					return (bool)enabledAsObj;
				return false;
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
				return false;
			}
		}

		public bool ExecuteCommandEntry()
		{
			try
			{
				if (CmdType == null)
					return false;

				// Each execution creates a new command instance through the parameterless
				// constructor. A type without one throws and is reported, and false is returned.
				// Otherwise the result is whatever CommandExe returns, or false when there is no
				// handler.
				Command command = Activator.CreateInstance(CmdType) as Command;
				if (command == null)
					return false;

				if (CommandHandler.GetInstance() != null)
					return CommandHandler.GetInstance().CommandExe(command);
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
			}
			return false;
		}

		public string GetLabel(CommandContext cc)
		{
			try
			{
				if (!mGetLabel.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					parameters.Add(typeof(CommandContext));
					mGetLabel.Method = FindCommandMethodStatic("GetLabel", parameters);
				}
				// A missing hook gives an empty label, and a null result from the hook becomes an
				// empty string as well.
				if (mGetLabel.Method == null || initialize)
					return string.Empty;

				object labelAsObj = mGetLabel.Method.Invoke(cmdType, new object[] { cc });
				if (labelAsObj == null)
					labelAsObj = string.Empty;
				return (string)labelAsObj;
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
				return string.Empty;
			}
		}
		public string GetIconName(CommandContext cc)
		{
			try
			{
				if (!mGetIconName.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					parameters.Add(typeof(CommandContext));
					mGetIconName.Method = FindCommandMethodStatic("GetIconName", parameters);
				}
				// A missing hook gives null here, while a hook that returns null or throws gives
				// an empty string, so callers must handle both.
				if (mGetIconName.Method == null || initialize)
					return null;

				object labelAsObj = mGetIconName.Method.Invoke(cmdType, new object[] { cc });
				if (labelAsObj != null)
					return (string)labelAsObj;
				return string.Empty;
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
				return string.Empty;
			}
		}
		public System.Drawing.Bitmap GetIcon(CommandContext cc)
		{
			try
			{
				if (!mGetIcon.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					parameters.Add(typeof(CommandContext));
					mGetIcon.Method = FindCommandMethodStatic("GetIcon", parameters);
				}
				if (mGetIcon.Method == null || initialize)
					return null;

				// The result is cast to Bitmap. A result of any other type throws in the cast, is
				// reported, and null is returned. GetStatusIcon works the same way.
				object labelAsObj = mGetIcon.Method.Invoke(cmdType, new object[] { cc });
				if (labelAsObj != null)
					return (System.Drawing.Bitmap)labelAsObj;
				return null;
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
				return null;
			}
		}
		public System.Drawing.Bitmap GetStatusIcon(CommandContext cc)
		{
			try
			{
				if (!mGetStatusIcon.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					parameters.Add(typeof(CommandContext));
					mGetStatusIcon.Method = FindCommandMethodStatic("GetStatusIcon", parameters);
				}
				if (mGetStatusIcon.Method == null || initialize)
					return null;

				object labelAsObj = mGetStatusIcon.Method.Invoke(cmdType, new object[] { cc });
				if (labelAsObj != null)
					return (System.Drawing.Bitmap)labelAsObj;
				return null;
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
				return null;
			}
		}
		public bool IsCommandGoalActive(CommandContext cc)
		{
			try
			{
				// call static IsCommandGoalActive(cc), if possible
				if (!mIsCommandGoalActive.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					parameters.Add(typeof(CommandContext));
					mIsCommandGoalActive.Method = FindCommandMethodStatic("IsCommandGoalActive", parameters);
				}
				// A missing hook means the goal is reported as not active.
				if (mIsCommandGoalActive.Method == null || initialize)
					return false;

				object goalActiveAsObj = mIsCommandGoalActive.Method.Invoke(cmdType, new object[] { cc });
				if (goalActiveAsObj != null)
					return (bool)goalActiveAsObj;
				return false;
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
				return false;
			}
		}
		public List<AppLogic.ToolStripItemEx> GetCommandDropDownCollection(CommandContext cc)
		{
			try
			{
				// call static GetCommandDropDownCollection(cc), if possible
				if (!mGetCommandDropDownCollection.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					parameters.Add(typeof(CommandContext));
					mGetCommandDropDownCollection.Method = FindCommandMethodStatic("GetCommandDropDownCollection", parameters);
				}
				if (mGetCommandDropDownCollection.Method == null || initialize)
					return null;

				object ccDropDownAsObj = mGetCommandDropDownCollection.Method.Invoke(cmdType, new object[] { cc });
				// The hook must return exactly List<ToolStripItemEx>. Null is returned when the
				// hook is missing or returns nothing.
				if (ccDropDownAsObj != null)
					return (List<AppLogic.ToolStripItemEx>)ccDropDownAsObj;
				return null;
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
				return null;
			}
		}
		public void SetValidGenericTypes(CommandContext cc, List<Type> validTypes)
		{
			try
			{
				// call static SetValidGenericTypes(validTypes), if possible
				if (!mSetValidGenericTypes.WasSearched)
				{
					List<Type> parameters = new List<Type>();
					parameters.Add(typeof(List<Type>));
					mSetValidGenericTypes.Method = FindCommandMethodStatic("SetValidGenericTypes", parameters);
				}
				// This hook has no initialize check and never receives cc. Only the list is
				// passed, and since it is the caller's own list object, any changes the hook makes
				// are visible to the caller.
				if (mSetValidGenericTypes.Method == null)
					return;

				mSetValidGenericTypes.Method.Invoke(cmdType, new object[] { validTypes });
			}
			catch (Exception e)
			{
				Globals.ShowMessageBox(e.Message, new object[] { "hyperDENT",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error });
			}
		}
		#endregion
	}
}
