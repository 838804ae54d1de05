using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace LorsaZo.Tests
{
	public class Form1Tests
	{
		const string SoundMapper = @"Software\Microsoft\MultiMedia\Sound Mapper\";
		const string VolumeControl = @"Software\Microsoft\Windows\CurrentVersion\Applets\Volume Control\";
		const string Preferred = @"SYSTEM\CurrentControlSet\Control\MediaResources\SetupPreferredAudioDevices\";

		public Form1Tests()
		{
			// Mono's registry keeps each open key in memory, so values are reset through the paths Form1 uses.
			Directory.CreateDirectory(Environment.GetEnvironmentVariable("HOME"));
			RegistryKey mapper = Mapper;
			foreach (string name in mapper.GetValueNames())
				mapper.DeleteValue(name);
			Registry.LocalMachine.CreateSubKey(Preferred).DeleteValue("SetupPreferredAudioDevicesCount", false);
			if (Directory.Exists(VolumeControlFolder))
				Directory.Delete(VolumeControlFolder, true);
		}

		// Mono lowercases the names of keys it creates; a key folder made directly keeps its case, as on Windows.
		static string VolumeControlFolder => Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".mono/registry/CurrentUser", VolumeControl.ToLower().Replace('\\', '/'));

		static void AddVolumeControlKeys(params string[] names)
		{
			foreach (string name in names)
				Directory.CreateDirectory(Path.Combine(VolumeControlFolder, name));
		}

		static RegistryKey Mapper => Registry.CurrentUser.CreateSubKey(SoundMapper);

		static ComboBox List(Form form) => (ComboBox)form.Controls.Find("comboBox1", true)[0];

		// Title of the message box that the last RunMain closed.
		string message;

		// Runs Main with the devices the winmm stand-in reports; choose acts on the shown window.
		bool RunMain(string devices, Action<Form> choose = null)
		{
			Environment.SetEnvironmentVariable("STUB_AUDIO_DEVICES", devices);
			bool shown = false;
			EventHandler idle = (s, e) =>
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !(f is Form1));
				if (box != null)
				{
					message = box.Text;
					box.Close();
				}
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
				if (form == null || shown)
					return;
				shown = true;
				choose?.Invoke(form);
				((Button)form.Controls.Find("btnSetSoundcard", true)[0]).PerformClick();
			};
			Exception failure = null;
			// Windows Forms raises Idle on the thread that runs the message loop, as Main's does.
			Thread thread = new Thread(() =>
			{
				Application.Idle += idle;
				try
				{
					typeof(Form1).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
				}
				catch (Exception e)
				{
					failure = e;
				}
				Application.Idle -= idle;
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (failure != null)
				throw failure;
			return shown;
		}

		[Theory]
		[InlineData(null, null, "Speakers", 0)]
		[InlineData("Microphone", 5, "Microphone", 5)]
		public void OneDeviceIsWrittenWithoutShowingTheWindow(string record, object count, string expectedRecord, int expectedCount)
		{
			if (record != null)
				Mapper.SetValue("Record", record);
			if (count != null)
				Registry.LocalMachine.CreateSubKey(Preferred).SetValue("SetupPreferredAudioDevicesCount", (int)count);

			Assert.False(RunMain("Speakers;Virtual Cable 1"));

			Assert.Equal("Speakers", Mapper.GetValue("Playback"));
			Assert.Equal(expectedRecord, Mapper.GetValue("Record"));
			Assert.Equal(1, Mapper.GetValue("PreferredOnly"));
			Assert.Equal(expectedCount, Mapper.GetValue("SetupPreferredAudioDevicesCount"));
		}

		[Fact]
		public void SeveralDevicesAreListedAndTheChosenOneIsWritten()
		{
			string[] listed = null;
			Assert.True(RunMain("Speakers;Line 1 (Virtual Cable 1);USB Headset", form =>
			{
				Assert.Equal("DaldeLor2 Reset Soundcard", form.Text);
				listed = List(form).Items.Cast<string>().ToArray();
				List(form).SelectedIndex = 1;
			}));

			Assert.Equal(new[] { "Speakers", "USB Headset" }, listed);
			Assert.Equal("USB Headset", Mapper.GetValue("Playback"));
			Assert.Equal("USB Headset", Mapper.GetValue("Record"));
		}

		[Fact]
		public void NoUsableDeviceShowsAnEmptyListAndWritesNothing()
		{
			int listed = -1;
			Assert.True(RunMain("Options;HD Modem;Virtual Cable 2;unebite", form => listed = List(form).Items.Count));

			Assert.Equal(0, listed);
			Assert.Equal("Soundcard Not Set Properly", message);
			Assert.Empty(Mapper.GetValueNames());
		}

		[Fact]
		public void RegistryListLeavesOutTheSameNamesAndDirectSoundAndDefault()
		{
			AddVolumeControlKeys("Speakers", "Options", "DirectSound: Speakers", "Default Device", "Virtual Cable 1", "USB Headset");
			using (Form1 form = new Form1())
			{
				form.GetAudioDevicesToChooseFrom();
				Assert.Equal(new[] { "Speakers", "USB Headset" }, List(form).Items.Cast<string>().OrderBy(n => n));
			}
		}

		[Fact]
		public void RegistryListFallsBackToThePlaybackValue()
		{
			AddVolumeControlKeys("DirectSound: Speakers");
			Mapper.SetValue("Playback", "Speakers");
			using (Form1 form = new Form1())
			{
				form.GetAudioDevicesToChooseFrom();
				Assert.Equal(new[] { "Speakers" }, List(form).Items.Cast<string>());
			}
		}
	}
}
