namespace zalviNor.Utilities
{
	using System;
	using System.Collections;
	using System.Windows;
    using landaRex;
	
	/// <summary>
	/// This class contains methods for handling the overlays.
	/// Use these methods to init the overlays once and for all during startup of the application
	/// and use it to set the overlay everytime someone changes the skin.
	/// </summary>
	public class OverlayHandler
	{
		/// <summary>
		/// Inits the overlay.
		/// </summary>
		public static void InitOverlay()
		{
			// First get the Full path of the runtime so we can check whether another overlay was chosen.
			string overlayPath = PathUtil.GetAbsolutePath(AppDomain.CurrentDomain.BaseDirectory, "OverrideStyles.xaml");

			// Load the current overlay and get the keyvalues from it.
			ResourceDictionary dictionary = new ResourceDictionary();
			// Loading throws when the overrides file is missing or unreadable, and there is no
			// handling for that here.
			dictionary.Source = new Uri(overlayPath, UriKind.RelativeOrAbsolute);

			// Now that the overlay is retrieved, I can check whether the keys in the Application.Resources
			// are >< to the ones in the Overlay -> OVERRIDE
			if (Application.Current.Resources.MergedDictionaries != null && Application.Current.Resources.MergedDictionaries.Count > 0)
			{
				foreach (ResourceDictionary appDictionary in Application.Current.Resources.MergedDictionaries)
				{
					if (appDictionary != null)
					{
						// Init the keyValues from the application dictionary so we can compare these to the overlay dictionary
						foreach (object resourceKey in new ArrayList(appDictionary.Values))
						{
							// Loop through all the values retrieved from the dictionary
							if (resourceKey != null)
							{
								// Now, find the accompanied resource from the overlay 
								foreach (object overlayValue in dictionary.Values)
								{
									if (overlayValue != null)
									{
										// Now that we've retrieved both Keys & Values at the same time,
										// we can go hunting and checking whether these are named identically.
										// If so, we'll need to override the Application's keys and values with these from the overlay
										object keyFromDictionary = FindKeyFromResource(appDictionary, resourceKey);
										if (keyFromDictionary != null)
										{

											// An overlay key matches either the same name or the
											// name with the overlay id prefix, e.g. an OverlayID
											// of A turns Brush into A_Brush; an overlay value
											// whose key lookup returns null throws on ToString.
											if (FindKeyFromResource(dictionary, overlayValue).ToString() == keyFromDictionary.ToString()
												|| FindKeyFromResource(dictionary, overlayValue).ToString() == string.Format("{0}_{1}", Globals.OverlayID, keyFromDictionary.ToString()))
											{
												// Both keys in the dictionaries are named identically, so we'll need to override the key from the application with the new key from the overlay
												appDictionary.Remove(keyFromDictionary);
												// Now add the new key and new value (from the overlay) to the application's skin dictionary
												appDictionary.Add(keyFromDictionary, overlayValue);
											}

										}
									}
								}
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Finds the key from resource.
		/// </summary>
		/// <param name="dictionary">The dictionary.</param>
		/// <param name="resourceItem">The resource item.</param>
		/// <returns></returns>
		public static object FindKeyFromResource(ResourceDictionary dictionary, object resourceItem)
		{
			// Linear search that compares references, not equality; it returns null when the item
			// is not in the dictionary.
			foreach (object key in dictionary.Keys)
			{
				if (dictionary[key] == resourceItem)
				{
					// We now know the key that is valid for the object -> so return it
					return key;
				}
			}
			// Null since no valid key was found.
			return null;
		}
	}
}
