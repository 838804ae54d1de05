// Stand-in for the native Windows COM audio component behind AudioCtl's interop, and for COM
// activation, neither of which can be had here. Register() hands the native libole32.so stand-in
// a factory, so that `new CAudioPlay()`, `new CAudioRecord()` and `new CMetaData()` create the
// interop's classes with these objects behind them. There is no sound device: the devices are the
// names in STUB_AUDIO_DEVICES, playing moves a clock, and recording writes silence.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;
using AudioCtl;

namespace AudioComponent
{
	public static class StandIn
	{
		delegate int ClassFactory(ref Guid clsid, out IntPtr unknown);

		static readonly ClassFactory factory = Create;

		[DllImport("ole32.dll")]
		static extern void RegisterClassFactory(ClassFactory create);

		[DllImport("ole32.dll")]
		internal static extern IntPtr WrapConnectionPoint(IntPtr inner);

		/// <summary>
		/// Does what installing the component does on Windows: makes its classes creatable.
		/// </summary>
		public static void Register()
		{
			RegisterClassFactory(factory);
		}

		static int Create(ref Guid clsid, out IntPtr unknown)
		{
			object component = clsid == typeof(CAudioPlayClass).GUID ? new Player()
				: clsid == typeof(CAudioRecordClass).GUID ? new Recorder()
				: clsid == typeof(CMetaDataClass).GUID ? (object)new MetaData() : null;
			unknown = component == null ? IntPtr.Zero : Marshal.GetIUnknownForObject(component);
			return component == null ? unchecked((int)0x80040154) : 0;
		}

		internal static string[] Devices
		{
			get { return (Environment.GetEnvironmentVariable("STUB_AUDIO_DEVICES") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries); }
		}
	}

	class Player : IAudioPlay
	{
		readonly Stopwatch clock = new Stopwatch();
		int start, total;
		bool playing;

		public int GetDeviceCount() { return StandIn.Devices.Length; }
		public string GetDeviceName(int nID) { return StandIn.Devices[nID]; }
		public int GetDeviceLineCount() { return 0; }
		public string GetDeviceLineName(int nID) { return ""; }
		public int GetLeftOutputLevel() { return 0; }
		public int GetRightOutputLevel() { return 0; }

		public void PlayFile(string strFile)
		{
			total = GetTotalTime2(strFile);
			start = 0;
			playing = true;
			clock.Restart();
		}

		public void StopPlay() { playing = false; start = 0; clock.Reset(); }
		public int GetPlayTime() { return (int)Math.Min(total, start + clock.ElapsedMilliseconds); }
		public int GetTotalTime() { return total; }
		public void PausePlay() { clock.Stop(); }
		public void ResumePlay() { clock.Start(); }

		public void WaitPlay()
		{
			while (playing && GetPlayTime() < total)
				Thread.Sleep(5);
		}

		public void SeekPlay(int nTime)
		{
			bool running = clock.IsRunning;
			clock.Reset();
			start = nTime;
			if (running)
				clock.Start();
		}

		// The length in milliseconds of a WAV file: its data chunk's size over the byte rate in its format chunk.
		public int GetTotalTime2(string strFile)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(strFile)))
			{
				reader.ReadBytes(12);
				int byteRate = 0;
				while (true)
				{
					string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
					int size = reader.ReadInt32();
					if (chunk == "data")
						return (int)(size * 1000L / byteRate);
					byte[] content = reader.ReadBytes(size + (size & 1));
					if (chunk == "fmt ")
						byteRate = BitConverter.ToInt32(content, 8);
				}
			}
		}
	}

	class Recorder : IAudioRecord, IConnectionPointContainer
	{
		readonly ConnectionPoint events = new ConnectionPoint();
		readonly Stopwatch clock = new Stopwatch();
		string outputFile;
		FileStream output;
		int channels, sampleRate;

		public int GetDeviceCount() { return StandIn.Devices.Length; }
		public string GetDeviceName(int nID) { return StandIn.Devices[nID]; }
		public void SetOutputFileName(string strOutFile) { outputFile = strOutFile; }

		public void StartRecord(int nChannel, int nSampleRate)
		{
			output = new FileStream(outputFile, FileMode.Create);
			channels = nChannel;
			sampleRate = nSampleRate;
			WriteHeader(0);
			clock.Restart();
			events.RaiseTestEvent();
		}

		// With no device, the recording holds silence for the time recorded.
		public void StopRecord()
		{
			clock.Stop();
			int bytes = (int)(clock.Elapsed.TotalSeconds * sampleRate) * channels * 2;
			output.Write(new byte[bytes], 0, bytes);
			output.Position = 0;
			WriteHeader(bytes);
			output.Close();
			output = null;
		}

		void WriteHeader(int dataBytes)
		{
			BinaryWriter writer = new BinaryWriter(output, Encoding.ASCII);
			writer.Write("RIFF".ToCharArray());
			writer.Write(36 + dataBytes);
			writer.Write("WAVEfmt ".ToCharArray());
			writer.Write(16);
			writer.Write((short)1);
			writer.Write((short)channels);
			writer.Write(sampleRate);
			writer.Write(sampleRate * channels * 2);
			writer.Write((short)(channels * 2));
			writer.Write((short)16);
			writer.Write("data".ToCharArray());
			writer.Write(dataBytes);
			writer.Flush();
		}

		public double GetRecordTime() { return clock.Elapsed.TotalSeconds; }
		public bool IsRecording() { return output != null; }
		public void PauseRecord() { clock.Stop(); }
		public void ResumeRecord() { clock.Start(); }
		// A licence code: the stand-in accepts none and stays unregistered.
		public void SetCode(string strCode) { }
		public int GetDeviceLineCount() { return 0; }
		public string GetDeviceLineName(int nID) { return ""; }
		public int GetLeftInputLevel() { return 0; }
		public int GetRightInputLevel() { return 0; }
		public int LevelToDB(int nIn) { return 0; }
		public int DBToLevel(int nIn) { return 0; }
		public void SetSilenceLevel(int nVal) { }
		public void SetDetectSilence(bool bVal) { }
		public double GetSilenceTime() { return 0; }
		public void SetOutputFileNameL(string strOutFile) { }
		public void SetOutputFileNameR(string strOutFile) { }
		public void SetOnAudioFromDevice(int nData, int func) { }
		public void SkipCurrentSilenceBlock() { }
		public void StartSoftMixer() { }
		public void StopSoftMixer() { }
		public void SetMixerOutputFile(string strFileName) { }
		public double GetTotalSilenceTime() { return 0; }
		public string GetDefaultDeviceName() { return StandIn.Devices.FirstOrDefault() ?? ""; }
		public void SetSilenceLevelL(int nVal) { }
		public void SetSilenceLevelR(int nVal) { }
		public double GetSilenceTimeL() { return 0; }
		public double GetSilenceTimeR() { return 0; }
		public double GetRecordTimeL() { return GetRecordTime(); }
		public double GetRecordTimeR() { return GetRecordTime(); }

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }

		// The connection point reaches the caller through a native forwarder, as a real COM object.
		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(_IAudioRecordEvents).GUID)
				throw new COMException("No such connection point", unchecked((int)0x80040200));
			IntPtr forwarder = StandIn.WrapConnectionPoint(Marshal.GetComInterfaceForObject(events, typeof(IConnectionPoint)));
			ppCP = (IConnectionPoint)Marshal.GetObjectForIUnknown(forwarder);
			Marshal.Release(forwarder);
		}
	}

	class ConnectionPoint : IConnectionPoint
	{
		readonly Dictionary<int, object> sinks = new Dictionary<int, object>();
		int lastCookie;

		public void GetConnectionInterface(out Guid pIID) { pIID = typeof(_IAudioRecordEvents).GUID; }
		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
		public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			lock (sinks)
			{
				pdwCookie = ++lastCookie;
				sinks.Add(pdwCookie, pUnkSink);
			}
		}

		public void Unadvise(int dwCookie)
		{
			lock (sinks)
				sinks.Remove(dwCookie);
		}

		internal void RaiseTestEvent()
		{
			object[] advised;
			lock (sinks)
				advised = sinks.Values.ToArray();
			foreach (object sink in advised)
				((_IAudioRecordEvents)sink).TestEvent();
		}
	}

	class MetaData : IMetaData
	{
		byte[] image;

		public void Update() { }
		public void EmbedImage(string strPicFile) { image = File.ReadAllBytes(strPicFile); }
		public void RemoveImage() { image = null; }
		public void ExtractImage(string strPicFile) { File.WriteAllBytes(strPicFile, image); }
	}
}
