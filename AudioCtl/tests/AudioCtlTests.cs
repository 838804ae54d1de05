using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

namespace AudioCtl.Tests
{
	public class AudioCtlTests
	{
		static AudioCtlTests()
		{
			// A static constructor runs once before the first test in this class, so every test
			// sees this registration.
			AudioComponent.StandIn.Register();
		}

		static string TempFile(string extension) => Path.Combine(Path.GetTempPath(), "audioctl-tests-" + Guid.NewGuid() + extension);

		// A silent 16-bit mono WAV file at 8000 Hz lasting the given milliseconds.
		static string Wav(int milliseconds)
		{
			string file = TempFile(".wav");
			// 8000 samples per second at 2 bytes each is 16 bytes per millisecond, so 300 ms gives
			// 4800 data bytes.
			int bytes = milliseconds * 16;
			using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
			{
				writer.Write("RIFF".ToCharArray());
				// The RIFF size counts everything after its own 8 bytes: the 36 header bytes that
				// follow, plus the data.
				writer.Write(36 + bytes);
				writer.Write("WAVEfmt ".ToCharArray());
				writer.Write(16);
				writer.Write((short)1);
				writer.Write((short)1);
				writer.Write(8000);
				// Byte rate is 8000 × 1 channel × 2 bytes = 16000, and the block align below is 1
				// × 2 = 2.
				writer.Write(16000);
				writer.Write((short)2);
				writer.Write((short)16);
				writer.Write("data".ToCharArray());
				writer.Write(bytes);
				writer.Write(new byte[bytes]);
			}
			return file;
		}

		[Fact]
		public void PlayerListsTheDevicesAndPlaysAFileForItsLength()
		{
			// This is set before the player is built, and the count of 2 and the name at index 1
			// below depend on this list.
			Environment.SetEnvironmentVariable("STUB_AUDIO_DEVICES", "Speakers;USB Headset");
			CAudioPlay player = new CAudioPlay();
			string wav = Wav(300);

			Assert.Equal(2, player.GetDeviceCount());
			Assert.Equal("USB Headset", player.GetDeviceName(1));
			Assert.Equal(300, player.GetTotalTime2(wav));
			Stopwatch watch = Stopwatch.StartNew();
			player.PlayFile(wav);
			player.WaitPlay();
			// The lower bound leaves 10 ms of slack under the file's 300 ms length.
			Assert.InRange(watch.ElapsedMilliseconds, 290, 5000);
			Assert.Equal(300, player.GetPlayTime());
			// A fresh temp name is never created, so this file does not exist.
			Assert.Throws<FileNotFoundException>(() => player.PlayFile(TempFile(".wav")));
		}

		[Fact]
		public void RecorderWritesAPcmFileHoldingTheTimeRecorded()
		{
			CAudioRecord recorder = new CAudioRecord();
			string file = TempFile(".wav");
			recorder.SetOutputFileName(file);

			recorder.StartRecord(1, 8000);
			Assert.True(recorder.IsRecording());
			Thread.Sleep(200);
			recorder.StopRecord();

			Assert.False(recorder.IsRecording());
			byte[] wav = File.ReadAllBytes(file);
			// In the 44-byte header, offset 22 holds the channel count, 24 the sample rate and 40
			// the data size, which must equal the bytes after the header.
			Assert.Equal(1, BitConverter.ToInt16(wav, 22));
			Assert.Equal(8000, BitConverter.ToInt32(wav, 24));
			Assert.Equal(wav.Length - 44, BitConverter.ToInt32(wav, 40));
			// Mono 16-bit is 2 bytes per sample, so 0.25 s gives 2000 samples and 4000 data bytes.
			Assert.Equal((int)(recorder.GetRecordTime() * 8000) * 2, wav.Length - 44);
			Assert.InRange(recorder.GetRecordTime(), 0.2, 5);
		}

		[Fact]
		public void MetaDataGivesBackTheEmbeddedPicture()
		{
			CMetaData metaData = new CMetaData();
			string picture = TempFile(".png"), extracted = TempFile(".png");
			File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47 });

			metaData.EmbedImage(picture);
			metaData.ExtractImage(extracted);

			Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(extracted));
		}

		// Mono does not route TestEvent to its provider, so the provider is created as the runtime would.
		// Each test disposes it: under Mono, a provider finalized at exit after the recorder aborts the process.
		static _IAudioRecordEvents_Event Events(CAudioRecord recorder)
		{
			// Indexing [0] throws if the interface lacks the attribute.
			ComEventInterfaceAttribute events = (ComEventInterfaceAttribute)typeof(_IAudioRecordEvents_Event).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
			return (_IAudioRecordEvents_Event)Activator.CreateInstance(events.EventProvider, recorder);
		}

		static void Record(CAudioRecord recorder)
		{
			recorder.SetOutputFileName(TempFile(".wav"));
			recorder.StartRecord(1, 8000);
			recorder.StopRecord();
		}

		[Fact]
		public void TestEventReachesItsHandlerWhenARecordingStarts()
		{
			CAudioRecord recorder = new CAudioRecord();
			_IAudioRecordEvents_Event events = Events(recorder);
			int calls = 0;
			events.TestEvent += () => calls++;

			Record(recorder);
			((IDisposable)events).Dispose();

			Assert.Equal(1, calls);
		}

		[Fact]
		public void EachHandlerIsCalledAndEachAddNeedsItsOwnRemoval()
		{
			CAudioRecord recorder = new CAudioRecord();
			_IAudioRecordEvents_Event events = Events(recorder);
			int first = 0, second = 0;
			_IAudioRecordEvents_TestEventEventHandler handler = () => first++;
			events.TestEvent += handler;
			// The same delegate added twice is called twice. The first recording gives 2, and
			// after one removal the second gives 1, for 3 in all.
			events.TestEvent += handler;
			events.TestEvent += () => second++;

			Record(recorder);
			events.TestEvent -= handler;
			Record(recorder);
			((IDisposable)events).Dispose();

			Assert.Equal(3, first);
			Assert.Equal(2, second);
		}

		[Fact]
		public void RemovingAHandlerNeverAddedChangesNothing()
		{
			CAudioRecord recorder = new CAudioRecord();
			_IAudioRecordEvents_Event events = Events(recorder);
			int calls = 0;
			// Each lambda is a separate delegate, so neither removal matches the one that was
			// added.
			events.TestEvent -= () => calls += 10;
			events.TestEvent += () => calls++;
			events.TestEvent -= () => calls += 10;

			Record(recorder);
			((IDisposable)events).Dispose();

			Assert.Equal(1, calls);
		}

		[Fact]
		public void AfterTheLastRemovalTheNextAddFindsANewConnectionPoint()
		{
			CAudioRecord recorder = new CAudioRecord();
			_IAudioRecordEvents_Event events = Events(recorder);
			int calls = 0;
			_IAudioRecordEvents_TestEventEventHandler handler = () => calls++;
			events.TestEvent += handler;
			events.TestEvent -= handler;
			events.TestEvent += handler;

			Record(recorder);
			((IDisposable)events).Dispose();

			Assert.Equal(1, calls);
		}

		[Fact]
		public void DisposeUnadvisesEverySinkStillAdvised()
		{
			CAudioRecord recorder = new CAudioRecord();
			_IAudioRecordEvents_Event events = Events(recorder);
			int calls = 0;
			events.TestEvent += () => calls++;
			events.TestEvent += () => calls++;

			((IDisposable)events).Dispose();
			// A recording after Dispose must reach no handler.
			Record(recorder);

			Assert.Equal(0, calls);
		}
	}
}
