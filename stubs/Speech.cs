// Stand-in for System.Speech.Synthesis (Windows' speech, part of the host; Mono has none): hands
// on to espeak-ng. Each SpeakAsync writes "speak VOICE RATE: TEXT" to standard output, then has
// espeak-ng say the text with that voice, Rate -10..10 mapped to words per minute.
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace System.Speech.Synthesis
{
	public class VoiceInfo
	{
		internal VoiceInfo(string name, string language)
		{
			Name = name;
			Language = language;
		}

		public string Name { get; private set; }
		internal string Language { get; private set; }
	}

	public class InstalledVoice
	{
		internal InstalledVoice(VoiceInfo voiceInfo) { VoiceInfo = voiceInfo; }
		public VoiceInfo VoiceInfo { get; private set; }
	}

	public class SpeakStartedEventArgs : EventArgs { }
	public class SpeakCompletedEventArgs : EventArgs { }
	public class StateChangedEventArgs : EventArgs { }

	public class SpeechSynthesizer
	{
		private static ReadOnlyCollection<InstalledVoice> installedVoices;
		private readonly SynchronizationContext context = SynchronizationContext.Current;
		private VoiceInfo voice;
		private Process speaking;

		public int Rate { get; set; }
		public event EventHandler<SpeakStartedEventArgs> SpeakStarted;
		public event EventHandler<SpeakCompletedEventArgs> SpeakCompleted;
		public event EventHandler<StateChangedEventArgs> StateChanged;

		/// <summary>The voices that `espeak-ng --voices` lists, by their VoiceName.</summary>
		public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
		{
			if (installedVoices == null)
			{
				string[] lines = Run("--voices").Split('\n').Skip(1).Where(l => l.Trim().Length > 0).ToArray();
				installedVoices = lines.Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					.Select(f => new InstalledVoice(new VoiceInfo(f[3], f[1]))).ToList().AsReadOnly();
			}
			return installedVoices;
		}

		public void SelectVoice(string name)
		{
			voice = GetInstalledVoices().Select(v => v.VoiceInfo).FirstOrDefault(v => v.Name == name);
			if (voice == null) { throw new ArgumentException("Cannot set voice. No matching voice is installed or the voice was disabled.", "name"); }
		}

		public void SpeakAsync(string textToSpeak)
		{
			string name = voice == null ? "default" : voice.Name;
			Console.WriteLine("speak " + name + " " + Rate + ": " + textToSpeak);
			// Unlike System.Speech, which queues each SpeakAsync prompt behind the last, every
			// call here starts its own espeak-ng process at once, so calls can overlap. Rate is
			// not range-checked, unlike the real setter.
			ProcessStartInfo start = new ProcessStartInfo("espeak-ng", "--stdin -s " + (170 + Rate * 9) + (voice == null ? "" : " -v " + voice.Language))
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			Process process = new Process { StartInfo = start, EnableRaisingEvents = true };
			process.Exited += (sender, e) => Raise(() => { if (SpeakCompleted != null) { SpeakCompleted(this, new SpeakCompletedEventArgs()); } });
			process.Start();
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			byte[] text = Encoding.UTF8.GetBytes(textToSpeak);
			process.StandardInput.BaseStream.Write(text, 0, text.Length);
			process.StandardInput.Close();
			speaking = process;
			Raise(() => { if (StateChanged != null) { StateChanged(this, new StateChangedEventArgs()); } });
			Raise(() => { if (SpeakStarted != null) { SpeakStarted(this, new SpeakStartedEventArgs()); } });
		}

		/// <summary>
		/// Kills only the latest process, and earlier ones keep speaking, whereas System.Speech
		/// cancels every queued prompt.
		/// </summary>
		public void SpeakAsyncCancelAll()
		{
			try
			{
				if (speaking != null && !speaking.HasExited) { speaking.Kill(); }
			}
			catch (InvalidOperationException)
			{
			}
		}

		/// <summary>Raises an event on the thread that made the synthesizer, as System.Speech does.</summary>
		private void Raise(Action raise)
		{
			if (context == null) { raise(); }
			else { context.Post(state => raise(), null); }
		}

		private static string Run(string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo("espeak-ng", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}
	}
}
