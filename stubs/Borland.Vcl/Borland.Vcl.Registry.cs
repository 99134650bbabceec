// Stand-in for VCL.NET's Borland.Vcl.Registry unit, written from this project's callers: TRegistry
// and TRegIniFile hand on to Microsoft.Win32.Registry (Mono keeps it in a folder of the user's).
using System;
using Borland.Vcl.Classes;
using Microsoft.Win32;

namespace Borland.Vcl.Registry
{
	public static partial class Unit
	{
	}

	/// <summary>A registry key opened under a root key; values are read and written in it.</summary>
	public class TRegistry : IDisposable
	{
		uint FRootKey = Windows.Unit.HKEY_CURRENT_USER;
		RegistryKey FCurrentKey;
		string FCurrentPath = "";

		/// <summary>The root (HKEY_* value); changing it closes the open key.</summary>
		public uint RootKey
		{
			get => FRootKey;
			set { if (value != FRootKey) { CloseKey(); FRootKey = value; } }
		}

		internal RegistryKey CurrentKey => FCurrentKey;

		/// <summary>Opens Key ("\" first: from the root, else below the open key), creating it when
		/// CanCreate; it becomes the open key. An empty path opens the root (or keeps the open key).</summary>
		public bool OpenKey(string Key, bool CanCreate)
		{
			string K = Key ?? "";
			bool Relative = !K.StartsWith("\\") && FCurrentKey != null;
			string Path = (Relative ? FCurrentPath + "\\" : "") + K.Trim('\\');
			Path = Path.Trim('\\');
			if (Relative && K.Trim('\\') == "") return true;
			RegistryKey Root = RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)FRootKey), RegistryView.Default);
			RegistryKey Opened;
			try
			{
				Path = KeyPath(Root, Path);
				if (Path == "") Opened = Root;
				else
				{
					Opened = CanCreate ? Root.CreateSubKey(Path) : OpenWritable(Root, Path);
					Root.Dispose();
				}
			}
			catch (Exception E) when (E is System.Security.SecurityException || E is UnauthorizedAccessException || E is System.IO.IOException)
			{
				Root.Dispose();
				return false;
			}
			if (Opened == null) return false;
			CloseKey();
			FCurrentKey = Opened;
			FCurrentPath = Path;
			return true;
		}

		static RegistryKey OpenWritable(RegistryKey Root, string Path)
		{
			try { return Root.OpenSubKey(Path, true); }
			catch (Exception E) when (E is System.Security.SecurityException || E is UnauthorizedAccessException) { return Root.OpenSubKey(Path, false); }
		}

		/// <summary>Writes the open key out and closes it.</summary>
		public void CloseKey()
		{
			if (FCurrentKey == null) return;
			FCurrentKey.Flush();
			FCurrentKey.Dispose();
			FCurrentKey = null;
			FCurrentPath = "";
		}

		RegistryKey Open => FCurrentKey ?? throw new InvalidOperationException("No registry key is open");

		/// <summary>The stored spelling of a value name (names are compared in any case, as the
		/// system registry does), or null when the key has no such value.</summary>
		internal static string ValueName(RegistryKey Key, string Name)
		{
			if (Key == null) return null;
			foreach (string N in Key.GetValueNames())
				if (string.Equals(N, Name ?? "", StringComparison.OrdinalIgnoreCase)) return N;
			return null;
		}

		/// <summary>A key path with each existing subkey in its stored spelling.</summary>
		static string KeyPath(RegistryKey Root, string Path)
		{
			string Result = "";
			RegistryKey Key = Root;
			foreach (string Part in Path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string Name = Part;
				if (Key != null)
					foreach (string N in Key.GetSubKeyNames())
						if (string.Equals(N, Part, StringComparison.OrdinalIgnoreCase)) { Name = N; break; }
				RegistryKey Next = Key?.OpenSubKey(Name, false);
				if (Key != Root) Key?.Dispose();
				Key = Next;
				Result = Result == "" ? Name : Result + "\\" + Name;
			}
			if (Key != Root) Key?.Dispose();
			return Result;
		}

		static object GetValue(RegistryKey Key, string Name)
		{
			string N = ValueName(Key, Name);
			return N == null ? null : Key.GetValue(N, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
		}

		internal static void SetValue(RegistryKey Key, string Name, object Value, RegistryValueKind Kind) =>
			Key.SetValue(ValueName(Key, Name) ?? Name ?? "", Value, Kind);

		public bool ValueExists(string Name) => ValueName(FCurrentKey, Name) != null;

		/// <summary>Deletes the value; false when there was none.</summary>
		public bool DeleteValue(string Name)
		{
			string N = ValueName(FCurrentKey, Name);
			if (N == null) return false;
			FCurrentKey.DeleteValue(N, false);
			return true;
		}

		/// <summary>A string value; "" when the value is absent, an error when it is not a string.</summary>
		public string ReadString(string Name)
		{
			object V = GetValue(FCurrentKey, Name);
			if (V == null) return "";
			return V as string ?? throw InvalidType(Name);
		}

		/// <summary>An integer value; an error when it is absent or not an integer.</summary>
		public int ReadInteger(string Name) => GetValue(FCurrentKey, Name) is int I ? I : throw InvalidType(Name);

		public bool ReadBool(string Name) => ReadInteger(Name) != 0;

		static Exception InvalidType(string Name) => new InvalidCastException("Invalid data type for '" + Name + "'");

		public void WriteString(string Name, string Value) => SetValue(Open, Name, Value ?? "", RegistryValueKind.String);

		public void WriteInteger(string Name, int Value) => SetValue(Open, Name, Value, RegistryValueKind.DWord);

		public void WriteBool(string Name, bool Value) => WriteInteger(Name, Value ? 1 : 0);

		public virtual void Dispose() => CloseKey();

		public void Free() => Dispose();
	}

	/// <summary>An ini-file view of a key of HKEY_CURRENT_USER: sections are its subkeys, idents their values.</summary>
	public class TRegIniFile : TRegistry
	{
		public TRegIniFile(string FileName)
		{
			OpenKey("\\" + (FileName ?? "").TrimStart('\\'), true);
		}

		/// <summary>The stored spelling of a section name, or Name when there is none.</summary>
		string StoredSection(string Name)
		{
			if (CurrentKey != null)
				foreach (string N in CurrentKey.GetSubKeyNames())
					if (string.Equals(N, Name, StringComparison.OrdinalIgnoreCase)) return N;
			return Name;
		}

		RegistryKey Section(string Name, bool CanCreate) =>
			string.IsNullOrEmpty(Name) ? null : CanCreate ? CurrentKey?.CreateSubKey(StoredSection(Name)) : CurrentKey?.OpenSubKey(StoredSection(Name), false);

		/// <summary>The ident as an integer (stored as a number or as its text); Default when absent or not a number.</summary>
		public int ReadInteger(string SectionName, string Ident, int Default)
		{
			RegistryKey S = Section(SectionName, false);
			RegistryKey K = S ?? (string.IsNullOrEmpty(SectionName) ? CurrentKey : null);
			string N = ValueName(K, Ident);
			object V = N == null ? null : K.GetValue(N);
			S?.Dispose();
			if (V is int I) return I;
			return V is string T && int.TryParse(T.Trim(), out int Number) ? Number : Default;
		}

		/// <summary>Writes the ident as text, as an ini file holds it.</summary>
		public void WriteInteger(string SectionName, string Ident, int Value)
		{
			RegistryKey S = Section(SectionName, true) ?? CurrentKey ?? throw new InvalidOperationException("No registry key is open");
			SetValue(S, Ident, Value.ToString(System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.String);
			if (S != CurrentKey) S.Dispose();
		}

		/// <summary>Fills Strings with the section names.</summary>
		public void ReadSections(TStrings Strings)
		{
			Strings.BeginUpdate();
			try
			{
				Strings.Clear();
				if (CurrentKey != null)
					foreach (string N in CurrentKey.GetSubKeyNames()) Strings.Add(N);
			}
			finally
			{
				Strings.EndUpdate();
			}
		}

		/// <summary>Deletes the section with all it holds.</summary>
		public void EraseSection(string SectionName)
		{
			if (!string.IsNullOrEmpty(SectionName)) CurrentKey?.DeleteSubKeyTree(StoredSection(SectionName), false);
		}
	}
}
