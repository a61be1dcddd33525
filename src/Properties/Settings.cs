/*
 * Keeps the user's voice, rate, break and menu choices as user-scoped settings. One shared
 * instance, Default, reads and writes them by key. Each property gives its DefaultSettingValue
 * until a value is stored. As with any ApplicationSettingsBase, changes last past the session only
 * after Save is called.
 */
namespace WordSpeakAddIn.Properties
{
	/// <summary>The user's settings, kept between sessions.</summary>
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the instance so that calls from different threads are serialized.
		/// </summary>
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool boolRightClick
		{
			// The base indexer holds objects, so each getter casts. The key string must match the
			// property name exactly, or the lookup throws.
			get { return ((bool)(this["boolRightClick"])); }
			set { this["boolRightClick"] = value; }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int chineseVoiceEngineIndex
		{
			get { return ((int)(this["chineseVoiceEngineIndex"])); }
			set { this["chineseVoiceEngineIndex"] = value; }
		}

		/// <summary>The position in the rate list -10..10: 10 is rate 0.</summary>
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("10")]
		public int chineseVoiceRate
		{
			get { return ((int)(this["chineseVoiceRate"])); }
			set { this["chineseVoiceRate"] = value; }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int englishVoiceEngineIndex
		{
			get { return ((int)(this["englishVoiceEngineIndex"])); }
			set { this["englishVoiceEngineIndex"] = value; }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("10")]
		public int englishVoiceRate
		{
			// Defaults to 10, the same as the Chinese rate, so both voices start at the same list
			// position.
			get { return ((int)(this["englishVoiceRate"])); }
			set { this["englishVoiceRate"] = value; }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool spaceBreak
		{
			get { return ((bool)(this["spaceBreak"])); }
			set { this["spaceBreak"] = value; }
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("()[].。,，?？！!；;：:（）［］①②③④⑤⑥⑦⑧⑨⑩⑴⑵⑶⑷⑸⑹⑺⑻⑼⑽")]
		public string checkedStr
		{
			// The whole set is kept as one string. Its default lists half- and full-width
			// punctuation, brackets, and circled and parenthesized numbers.
			get { return ((string)(this["checkedStr"])); }
			set { this["checkedStr"] = value; }
		}
	}
}
