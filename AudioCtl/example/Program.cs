using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using AudioCtl;

namespace AudioCtl.Example
{
	/// <summary>
	/// Plays the WAV file given on the command line, records a short file and embeds and extracts a
	/// picture, all through the interop's classes.
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			// What installing the component does on Windows.
			AudioComponent.StandIn.Register();

			CAudioPlay player = new CAudioPlay();
			for (int i = 0; i < player.GetDeviceCount(); i++)
				Console.WriteLine("Device " + i + ": " + player.GetDeviceName(i));
			Console.WriteLine("Length of " + args[0] + ": " + player.GetTotalTime2(args[0]) + " ms");
			player.PlayFile(args[0]);
			player.WaitPlay();
			Console.WriteLine("Played " + player.GetPlayTime() + " ms");

			CAudioRecord recorder = new CAudioRecord();
			// Mono does not route TestEvent to its provider, so the provider is created as the runtime would.
			ComEventInterfaceAttribute events = (ComEventInterfaceAttribute)typeof(_IAudioRecordEvents_Event).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
			_IAudioRecordEvents_Event provider = (_IAudioRecordEvents_Event)Activator.CreateInstance(events.EventProvider, recorder);
			_IAudioRecordEvents_TestEventEventHandler handler = () => Console.WriteLine("TestEvent arrived");
			provider.TestEvent += handler;
			string recorded = Path.Combine(Path.GetTempPath(), "audioctl-example.wav");
			recorder.SetOutputFileName(recorded);
			recorder.StartRecord(2, 44100);
			Thread.Sleep(500);
			recorder.StopRecord();
			Console.WriteLine("Recorded " + recorder.GetRecordTime().ToString("0.00") + " s to " + recorded + ": " + new FileInfo(recorded).Length + " bytes");
			provider.TestEvent -= handler;
			((IDisposable)provider).Dispose();

			CMetaData metaData = new CMetaData();
			string picture = Path.Combine(Path.GetTempPath(), "audioctl-example-picture.bin");
			File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			metaData.EmbedImage(picture);
			string extracted = picture + ".extracted";
			metaData.ExtractImage(extracted);
			Console.WriteLine("Picture extracted: " + BitConverter.ToString(File.ReadAllBytes(extracted)));
		}
	}
}
