/*
 * Wraps Microsoft.Win32 registry access for the current-user and local-machine hives. Each method
 * opens the given subkey path, does one read, write or key creation, and closes the subkey. Every
 * exception is swallowed, so a failure shows up only as a default result: an empty string, 0,
 * null, or no change. Writers open the path for writing but never create it, so callers must
 * create the parent keys first.
 */
using System;
using Microsoft.Win32;

namespace BewerbungAddin
{
	internal class Registry
	{
		public enum HKEY
		{
			HKEY_Current_User,
			HKEY_Local_Machine
		}

		/// <summary>
		/// Returns the predefined root keys; callers close only the subkey they open, never the
		/// root.
		/// </summary>
		private RegistryKey GetKey(Registry.HKEY key)
		{
			switch (key)
			{
				case HKEY.HKEY_Current_User:
					return Microsoft.Win32.Registry.CurrentUser;
				case HKEY.HKEY_Local_Machine:
					return Microsoft.Win32.Registry.LocalMachine;
			}

			return null;
		}


		public string GetValString(Registry.HKEY _key, string _tree, string _valuename)
		{
			string temp = "";
			try
			{
				RegistryKey key = GetKey(_key);
				key = key.OpenSubKey(_tree);
				// A missing value gives "" through GetValue's default; a missing path makes
				// OpenSubKey return null, and the catch returns "".
				temp = key.GetValue(_valuename, "").ToString();


				key.Close();
			}
			catch (Exception)
			{

			}

			return temp;

		}

		public int GetValInt(Registry.HKEY _key, string _tree, string _valuename)
		{
			int temp = 0;
			try
			{
				RegistryKey key = GetKey(_key);
				key = key.OpenSubKey(_tree);
				// Only a DWORD value, boxed as an int, passes this cast; a missing value returns
				// the "" default, the cast throws, and 0 is returned.
				temp = (int)key.GetValue(_valuename, "");

				key.Close();
			}
			catch (Exception)
			{

			}

			return temp;

		}
		public void SetValue(Registry.HKEY _key, string _tree, string _valuename, string _value)
		{
			try
			{
				RegistryKey key = GetKey(_key);
				key = key.OpenSubKey(_tree, true);
				key.SetValue(_valuename, _value, RegistryValueKind.String);

				key.Close();
			}
			catch (Exception)
			{
			}

		}

		public void SetValue(Registry.HKEY _key, string _tree, string _valuename, int _value)
		{
			try
			{
				RegistryKey key = GetKey(_key);
				key = key.OpenSubKey(_tree, true);
				key.SetValue(_valuename, _value, RegistryValueKind.DWord);

				key.Close();
			}
			catch (Exception)
			{

			}
		}




		public string[] GetSubKeys(Registry.HKEY _key, string _tree)
		{

			string[] temp = null;
			try
			{
				RegistryKey key = GetKey(_key);
				key = key.OpenSubKey(_tree);
				temp = key.GetSubKeyNames();

				key.Close();
			}
			catch (Exception)
			{

			}

			return temp;

		}

		/// <summary>
		/// An existing child key is simply opened, so calling this again on every save does no
		/// harm.
		/// </summary>
		public void CreateKey(Registry.HKEY _key, string _tree, string _NewKey)
		{
			try
			{
				RegistryKey key = GetKey(_key);
				key = key.OpenSubKey(_tree, true);
				key.CreateSubKey(_NewKey);

				key.Close();
			}
			catch (Exception)
			{
			}

		}


	}
}
