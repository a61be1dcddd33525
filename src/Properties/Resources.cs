/*
 * Opens the match game's three sounds as streams from WAV files embedded in the assembly under
 * WordSpeakAddIn.Properties. Each property read opens a new stream.
 */
namespace WordSpeakAddIn.Properties
{
	/// <summary>The match game's sounds, read as streams for SoundPlayer.</summary>
	internal class Resources
	{
		internal static System.IO.Stream success { get { return Sound("success"); } }
		internal static System.IO.Stream wrong { get { return Sound("wrong"); } }
		internal static System.IO.Stream applause { get { return Sound("applause"); } }

		private static System.IO.Stream Sound(string name)
		{
			return typeof(Resources).Assembly.GetManifestResourceStream("WordSpeakAddIn.Properties." + name + ".wav");
		}
	}
}
