using System;
using landaRex;
using Sylenix.Dental;


namespace valneVex.Commands
{
	/// <summary>
	/// Utilities used to determine when to enable or disable command buttons.
	/// </summary>
	public class StatusUtil
	{

		/*
		 * Single object selection status
		 * 
		 * */

		/// <summary>
		/// Returns true if exactly one object of type of type T is selected in the commandContext.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cc"></param>
		/// <returns></returns>
		public static bool IsExactlyOneObjectSelected<T>(CommandContext cc)
		{
			if (ExactlyOneObjectSelected<T>(cc) != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns the selected object if exactly one object of type of type T is selected in the commandContext, otherwise null.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cc"></param>
		/// <returns></returns>
		public static T ExactlyOneObjectSelected<T>(CommandContext cc)
		{
			// A null context or selection yields default(T), so callers read it as "nothing
			// selected" rather than failing.
			if (cc == null || cc.Selection == null)
			{
				return default(T);
			}
			
			// The selection must hold exactly one object; two matching objects give default(T),
			// not the first one.
			if (cc.Selection.Size == 1)
			{
				object objectValue = cc.Selection.GetObjects()[0];

				// Null entries are rejected before the type test, so the cast below never sees
				// null.
				if (objectValue != null
					&& landaRex.CommonUtil.IsFromBaseType(typeof(T), objectValue))
				{
					return (T)objectValue;
				}
			}
			return default(T);
		}


		/*
	 * Multiple object selection status
	 * 
	 * */

		/// <summary>
		/// Returns true if at least one object of type of type T is selected in the commandContext.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cc"></param>
		/// <returns></returns>
		public static bool IsAtLeastOneObjectSelected<T>(CommandContext cc)
		{
			// The full list of matches is built even though only a non-zero count is needed.
			int atLeastOneObjectSelected = AtLeastOneObjectSelected<T>(cc).Count;
			if (atLeastOneObjectSelected > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns list of selected objects of type of type T is selected in the commandContext, returns an empty list if no objects found.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cc"></param>
		/// <returns></returns>
		public static System.Collections.Generic.List<T> AtLeastOneObjectSelected<T>(CommandContext cc)
		{
			System.Collections.Generic.List<T> listObject = new System.Collections.Generic.List<T>();

			if (cc == null
				|| cc.Selection == null)
			{
				return listObject;
			}

			foreach (object objectValue in cc.Selection.GetObjects())
			{
				if (objectValue != null
					&& landaRex.CommonUtil.IsFromBaseType(typeof(T), objectValue))
				{
					listObject.Add((T)objectValue);
				}
			}
			return listObject;
		}


		/*
		 * Single editable object selection status
		 * 
		 * */

		/// <summary>
		/// Returns true if exactly one editable object of type of type T is selected in the commandContext.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cc"></param>
		/// <returns></returns>
		public static bool IsExactlyOneFreeObjectSelected<T>(CommandContext cc)
		{
			if (ExactlyOneFreeObjectSelected<T>(cc) != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns the selected object if exactly one editable object of type of type T is selected in the commandContext, otherwise null.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cc"></param>
		/// <returns></returns>
		public static T ExactlyOneFreeObjectSelected<T>(CommandContext cc)
		{
			// The model is required because editability is judged against it by CanEdit.
			if (cc == null
				|| cc.Model == null
				|| cc.Selection == null)
			{
				return default(T);
			}

			if(cc.Selection.Size == 1)
			{
				object objectValue = cc.Selection.GetObjects()[0];

				if (objectValue != null)
				{
					if(landaRex.CommonUtil.IsFromBaseType(typeof(T), objectValue))
					{
						// A match must also be a DomainObject that is editable in the model; a T
						// that is not a DomainObject is never returned.
						DomainObject nestedObjectValue = objectValue as DomainObject;
						if (nestedObjectValue != null
							&& nestedObjectValue.CanEdit(cc.Model))
						{
							return (T)objectValue;
						}
					}
					// Check if object implement the interface
					else
					{
						// If the instance is not matched directly, each interface it implements is
						// tested against T instead.
						foreach (Type objType in objectValue.GetType().GetInterfaces())
						{
							if (objType != null && landaRex.CommonUtil.IsFromBaseType(typeof(T), objType))
							{
								DomainObject nestedObjectValue = objectValue as DomainObject;
								if (nestedObjectValue != null
									&& nestedObjectValue.CanEdit(cc.Model))
								{
									return (T)objectValue;
								}
							}
						}
					}
				}
			}
			return default(T);
		}


		/*
		 * Multiple editable object selection status
		 * 
		 * */

		/// <summary>
		/// Returns true if at least one editable object of type of type T is selected in the commandContext.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cc"></param>
		/// <returns></returns>
		public static bool IsAtLeastOneFreeObjectSelected<T>(CommandContext cc)
		{
			int atLeastOneFreeObjectSelected = AtLeastOneFreeObjectSelected<T>(cc).Count;
			if (atLeastOneFreeObjectSelected > 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Returns list of selected editable objects of type of type T is selected in the commandContext, returns an empty list if no objects found.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cc"></param>
		/// <returns></returns>
		public static System.Collections.Generic.List<T> AtLeastOneFreeObjectSelected<T>(CommandContext cc)
		{
			System.Collections.Generic.List<T> listObject = new System.Collections.Generic.List<T>();

			if (cc == null
				|| cc.Model == null
				|| cc.Selection == null)
			{
				return listObject;
			}

			// Each selected object is kept only if it matches T and is editable; the result
			// follows selection order.
			foreach(object objectValue in cc.Selection.GetObjects())
			{
				if (objectValue != null)
				{
					if (landaRex.CommonUtil.IsFromBaseType(typeof(T), objectValue))
					{
						DomainObject nestedObjectValue = objectValue as DomainObject;
						if (nestedObjectValue != null
							&& nestedObjectValue.CanEdit(cc.Model))
						{
							listObject.Add((T)objectValue);
						}
					}
					// Check if object implement the interface
					else
					{
						foreach(Type objType in objectValue.GetType().GetInterfaces())
						{
							if (objType != null && landaRex.CommonUtil.IsFromBaseType(typeof(T), objType))
							{
								DomainObject nestedObjectValue = objectValue as DomainObject;
								if (nestedObjectValue != null
									&& nestedObjectValue.CanEdit(cc.Model))
								{
									listObject.Add((T)objectValue);
								}
								// Stop after the first matching interface so an object is added at
								// most once, editable or not.
								break;
							}
						}
					}
				}
			}
			return listObject;
		}

		public static bool Blank_IsSelected(CommandContext cc)
		{
			if (Blank_Selected(cc) != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// The blank comes from the model, not from the selection.
		/// </summary>
		public static Blank Blank_Selected(CommandContext cc)
		{
			if (cc == null || cc.Model == null)
			{
				return null;
			}
			return cc.Model.GetBlank ();
		}

		public static bool Machine_IsSelected(CommandContext cc)
		{
			if (Machine_Selected(cc) != null)
				return true;
			else
				return false;
		}

		public static Machinetool Machine_Selected(CommandContext cc)
		{
			if (cc == null || cc.Model == null)
			{
				return null;
			}
			return cc.Model.GetMachinetool ();
		}

		public static bool Fixture_IsSelected(CommandContext cc)
		{
			if (Fixture_Selected(cc) != null)
				return true;
			else
				return false;
		}

		public static Fixture Fixture_Selected(CommandContext cc)
		{
			if (cc == null || cc.Model == null)
			{
				return null;
			}
			return cc.Model.GetFixture ();
		}

		public static bool Material_IsSelected(CommandContext cc)
		{
			if (Material_Selected(cc) != null)
				return true;
			else
				return false;
		}

		public static Material Material_Selected(CommandContext cc)
		{
			if (cc == null || cc.Model == null)
			{
				return null;
			}
			return cc.Model.GetMaterial ();
		}

		/// <summary>
		/// Returns true only when the lock state actually changes, so callers can skip redundant
		/// updates.
		/// </summary>
		public static bool SetSystemLock(bool locked)
		{
			if (smSystemLock != locked)
			{
				smSystemLock = locked;
				return true;
			}

			return false;
		}

		public static bool IsSystemLockPresent(CommandContext cc)
		{
			if (cc == null || cc.Model == null)
			{
				return false;
			}

			// The global lock wins before any part is examined.
			if (smSystemLock)
				return true;

			NestedPart[] nestedPart = cc.Model.GetParts();

			if (nestedPart == null)
				return false;

			// Any single non-null part reporting a system lock is enough; null parts are skipped.
			foreach (NestedPart part in nestedPart)
			{
				if (part != null)
				{
					if (part.GetSystemLocked())
						return true;
				}
			}
			return false;
		}
		
		public static bool OperationWindowShowing()
		{
			return false;
		}

		/// <summary>
		/// Static, so one lock state is shared by every command context.
		/// </summary>
		private static bool smSystemLock = false;


	}
}
