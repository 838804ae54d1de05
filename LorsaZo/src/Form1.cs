/*
 * Lists the playback devices reported by the Windows waveOut API, drops names matching the virtual
 * cable, modem and other filter strings, and writes the chosen name into the current user's Sound
 * Mapper registry key as the Playback device. On load, if exactly one device survives the filter
 * it is written at once and the process exits; otherwise the form is shown so the user can pick
 * one and press the button, which also writes and exits. Registry-based listing methods form a
 * fallback chain: Volume Control applet subkeys, then the Sound Mapper Playback value, then a
 * machine-wide class key. Each of these asserts registry permission and reverts it in a finally
 * block. Helpers also close a window found by its title and restart an executable from the base
 * directory, or open the sound control panel item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace LorsaZo
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Managed mirror of the native WAVEOUTCAPS structure, so field order and sizes must match
		/// it exactly. CharSet.Auto makes the string marshal as wide characters on Unicode Windows,
		/// to match the waveOutGetDevCaps entry point chosen by the same setting.
		/// </summary>
		[StructLayout( LayoutKind.Sequential, CharSet=CharSet.Auto)]
			public struct WaveOutCaps 
		{ 
			public ushort wMid; 
			public ushort wPid; 
			public uint   vDriverVersion; 
			[MarshalAs( UnmanagedType.ByValTStr, SizeConst=32 )]public string szPname; 
			public uint   dwFormats; 
			public ushort wChannels; 
			public ushort wReserved1; 
			public uint   dwSupport; 
		}

		[DllImport("winmm.dll")]
		public static extern int waveOutGetNumDevs();

		/// <summary>
		/// cbwoc must be the marshaled size of the structure, which the caller supplies through
		/// Marshal.SizeOf.
		/// </summary>
		[DllImport("winmm.dll", CharSet=CharSet.Auto)]
		static extern uint waveOutGetDevCaps(IntPtr uDeviceID, out WaveOutCaps pwoc, uint cbwoc); 

		//FindWindow is from User32.dll
		[DllImport("user32.dll")]
		private static extern int FindWindow( string lpClassName, string lpWindowName );

		//SendMessage is from User32.dll
		[DllImport("user32.dll")]
		public static extern int SendMessage( int hWnd, uint Msg, int wParam, int lParam );

		/// <summary>
		/// Sending SC_CLOSE as the wParam of WM_SYSCOMMAND asks the target window to close as if
		/// its close box had been clicked.
		/// </summary>
		private const int WM_SYSCOMMAND		= 0x112; //hex for 274
		private const int SC_CLOSE			= 0xF060; //hex for 61536
		private const int WM_DESTROY		= 0x0002;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private int numberOfVAC				= 0;
		private string defaultAudioDevice;
		private int defaultAudioPreferredSetting	= 0;
		private string daldeLorDirectory;
		private DaldeLor.RoundedRectangularGroupBox groupBoxOtherSettings;
		private XCtrls.BitmapButton btnSetSoundcard;
		private System.Windows.Forms.ComboBox comboBox1;
		private string currentUser = Environment.UserName; //gets the username of the current user
		private int numberOfDaldeLor = 1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Replaces the fixed 5x13 base set in InitializeComponent with one measured from the
			// form's current font, so the layout scales with the system font size.
			this.AutoScaleBaseSize = GetAutoScaleSize(this.Font).ToSize();
			this.AutoScale = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.groupBoxOtherSettings = new DaldeLor.RoundedRectangularGroupBox();
			this.btnSetSoundcard = new XCtrls.BitmapButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.groupBoxOtherSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxOtherSettings
			// 
			this.groupBoxOtherSettings.BorderWidth = 6;
			this.groupBoxOtherSettings.ColorScheme = DaldeLor.EnmColorScheme.Blue;
			this.groupBoxOtherSettings.Controls.Add(this.btnSetSoundcard);
			this.groupBoxOtherSettings.Controls.Add(this.label2);
			this.groupBoxOtherSettings.Controls.Add(this.label1);
			this.groupBoxOtherSettings.Controls.Add(this.comboBox1);
			this.groupBoxOtherSettings.FontColor = System.Drawing.Color.Black;
			this.groupBoxOtherSettings.ForeColor = System.Drawing.Color.Black;
			this.groupBoxOtherSettings.Location = new System.Drawing.Point(0, 0);
			this.groupBoxOtherSettings.Name = "groupBoxOtherSettings";
			this.groupBoxOtherSettings.ShadowColor = System.Drawing.Color.Black;
			this.groupBoxOtherSettings.Size = new System.Drawing.Size(416, 127);
			this.groupBoxOtherSettings.TabIndex = 53;
			this.groupBoxOtherSettings.TabStop = false;
			this.groupBoxOtherSettings.Text = "Instructions:";
			// 
			// btnSetSoundcard
			// 
			this.btnSetSoundcard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(154)), ((System.Byte)(231)));
			this.btnSetSoundcard.BorderColor = System.Drawing.Color.Transparent;
			this.btnSetSoundcard.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSetSoundcard.FocusRectangleEnabled = true;
			this.btnSetSoundcard.Image = null;
			this.btnSetSoundcard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSetSoundcard.ImageBorderColor = System.Drawing.Color.Transparent;
			this.btnSetSoundcard.ImageBorderEnabled = false;
			this.btnSetSoundcard.ImageDropShadow = false;
			this.btnSetSoundcard.ImageFocused = null;
			this.btnSetSoundcard.ImageInactive = global::LorsaZo.Properties.Resources.speaker;
			this.btnSetSoundcard.ImageMouseOver = null;
			this.btnSetSoundcard.ImageNormal = global::LorsaZo.Properties.Resources.speaker;
			this.btnSetSoundcard.ImagePressed = null;
			this.btnSetSoundcard.InnerBorderColor = System.Drawing.Color.Transparent;
			this.btnSetSoundcard.InnerBorderColorFocus = System.Drawing.Color.Transparent;
			this.btnSetSoundcard.InnerBorderColorMouseOver = System.Drawing.Color.DarkBlue;
			this.btnSetSoundcard.Location = new System.Drawing.Point(272, 79);
			this.btnSetSoundcard.Name = "btnSetSoundcard";
			this.btnSetSoundcard.OffsetPressedContent = true;
			this.btnSetSoundcard.Size = new System.Drawing.Size(128, 30);
			this.btnSetSoundcard.StretchImage = false;
			this.btnSetSoundcard.TabIndex = 44;
			this.btnSetSoundcard.Text = "&Set Soundcard";
			this.btnSetSoundcard.TextDropShadow = true;
			this.btnSetSoundcard.UseVisualStyleBackColor = false;
			this.btnSetSoundcard.Click += new System.EventHandler(this.btnSetSoundcard_Click);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(154)), ((System.Byte)(231)));
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(256, 16);
			this.label2.TabIndex = 48;
			this.label2.Text = "Please select your main soundcard:";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(154)), ((System.Byte)(231)));
			this.label1.Location = new System.Drawing.Point(16, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(380, 35);
			this.label1.TabIndex = 0;
			this.label1.Text = "DaldeLor2 has detected that your soundcard was not reset properly.  To make sure " +
				"DaldeLor2 runs correctly, please select your soundcard below.";
			// 
			// comboBox1
			// 
			this.comboBox1.BackColor = System.Drawing.Color.White;
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.ForeColor = System.Drawing.Color.Black;
			this.comboBox1.Location = new System.Drawing.Point(16, 84);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(250, 21);
			this.comboBox1.TabIndex = 46;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(132)), ((System.Byte)(154)), ((System.Byte)(231)));
			this.ClientSize = new System.Drawing.Size(418, 127);
			this.Controls.Add(this.groupBoxOtherSettings);
			this.DoubleBuffered = true;
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(424, 159);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(424, 159);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DaldeLor2 Reset Soundcard";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBoxOtherSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// With exactly one candidate, it is written without asking and the process ends. With zero
		/// or several, the form is shown. When the list is empty, pressing the button shows the
		/// failure message, because nothing is selected.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			this.Hide();
			GetAudioDevicesPInvoke();
			if (comboBox1.Items.Count == 1)
			{
				// Example: waveOut reports "Speakers" and "Virtual Cable 1"; only "Speakers"
				// passes the filter, so it is written silently.
				setNewSoundDeviceAsDefault();
				Application.Exit();
			}
			else
			{
				this.Show();
			}
		}


		public void GetAudioDevicesPInvoke()
		{
			// Device IDs run from 0 to count minus 1. A count of 0 leaves the combo box empty.
			int waveOutDevicesCount = waveOutGetNumDevs();
			for (int i = 0; i < waveOutDevicesCount; i++)
			{
				try
				{
					WaveOutCaps woc = new WaveOutCaps(); 
					// The return code is not checked. If szPname comes back null, the Contains
					// call on the next line throws, and the catch skips that index.
					waveOutGetDevCaps((IntPtr) i, out woc, (uint) Marshal.SizeOf (woc)); 
					// "Options" must match the whole name, while the other strings match anywhere
					// in it. All the comparisons are case-sensitive.
					if (woc.szPname == "Options" || woc.szPname.Contains("Virtual Cable") || woc.szPname.Contains("Modem") || woc.szPname.Contains("unebite"))
					{
						//don't add anything to the combo box because a virtual cable was found
					}
					else
					{
						this.comboBox1.Items.Add(woc.szPname);
					}
				}
				catch
				{
					continue;
				}
			}
			if(comboBox1.Items.Count > 0)
			{
				// Preselecting the first entry lets setNewSoundDeviceAsDefault read SelectedItem
				// even if the user never touches the list.
				comboBox1.SelectedIndex =0;
			}
		}

		public void GetAudioDevicesToChooseFrom()
		{
			RegistryPermission perm = new RegistryPermission(PermissionState.Unrestricted);
			perm.Assert();
			try
			{
				try
				{
					RegistryKey rkSounds = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Applets\Volume Control\", true); 
					string[] arrayOfSounds = rkSounds.GetSubKeyNames();
					rkSounds.Close();
					for(int i=0;i<arrayOfSounds.Length;i++)
					{
						// Unlike the waveOut path, this also drops names starting with
						// "DirectSound" or "Default".
						bool foundDirectSound = arrayOfSounds[i].StartsWith("DirectSound");
						bool foundDefault = arrayOfSounds[i].StartsWith("Default");
						if (arrayOfSounds[i] == "Options" || arrayOfSounds[i].Contains("Virtual Cable") || arrayOfSounds[i].Contains("Modem") || arrayOfSounds[i].Contains("unebite")  || foundDirectSound || foundDefault)
						{
							//don't add anything to the combo box because a virtual cable was found
						}
						else
						{
							this.comboBox1.Items.Add(arrayOfSounds[i]);
						}
					}
					if(comboBox1.Items.Count > 0)
					{
						comboBox1.SelectedIndex = 0;
					}
					else
					{
						try
						{
							try
							{
								// CreateSubKey opens the key, creating it if it is absent, so this
								// line does not fail on a missing key.
								RegistryKey rkSoundMapper = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\MultiMedia\Sound Mapper\"); 
								// Convert.ToString turns a missing value (null) into an empty
								// string, so a missing value gives length 0 rather than an
								// exception.
								string currentPlaybackSoundDevice = Convert.ToString(rkSoundMapper.GetValue("Playback"));
								rkSoundMapper.Close();
								if (!currentPlaybackSoundDevice.Contains("Virtual Cable") && !currentPlaybackSoundDevice.Contains("Modem") && !currentPlaybackSoundDevice.Contains("unebite"))
								{
									if (currentPlaybackSoundDevice.Length > 0)
									{
										this.comboBox1.Items.Add(currentPlaybackSoundDevice);
									}
								}
								if(comboBox1.Items.Count > 0)
								{
									comboBox1.SelectedIndex = 0;
								}
								// Only an empty Playback value triggers the next fallback. A
								// non-empty value that was filtered out leaves the list empty with
								// no further search.
								if (currentPlaybackSoundDevice.Length == 0)
								{
									GetAudioDevicesToChooseFromIfFirstOneDoesntWork();
								}
							}
							catch(Exception)
							{
							}
							finally
							{
								CodeAccessPermission.RevertAssert();
							}
						}
						catch
						{
							MessageBox.Show("Your default soundcard could not be set.", "Soundcard Not Set Properly", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
				}
				catch
				{
					GetAudioDevicesToChooseFromIfFirstOneDoesntWork();
				}
			}
			finally
			{
				CodeAccessPermission.RevertAssert();
			}
		}

		/// <summary>
		/// Tries the current Sound Mapper Playback value alone. A filtered name shows two help
		/// messages and adds nothing. An empty value, or any exception, moves on to the
		/// machine-wide key.
		/// </summary>
		private void GetAudioDevicesToChooseFromIfFirstOneDoesntWork()
		{
			RegistryPermission perm = new RegistryPermission(PermissionState.Unrestricted);
			perm.Assert();
			try
			{
				try
				{
					RegistryKey rkSoundMapper = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\MultiMedia\Sound Mapper\"); 
					string currentPlaybackSoundDevice = Convert.ToString(rkSoundMapper.GetValue("Playback"));
					rkSoundMapper.Close();
					// Example: Playback is "Virtual Cable 1", so both messages appear and the
					// combo box stays as it was.
					if (currentPlaybackSoundDevice.Contains("Virtual Cable") || currentPlaybackSoundDevice.Contains("Modem") || currentPlaybackSoundDevice.Contains("unebite"))
					{
						MessageBox.Show("DaldeLor could not find any audio devices to choose from (though you may have one installed).  If this error continues, please email support@vendor.example.", "No Audio Devices Detected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						MessageBox.Show("To fix the error manually, open up the sound and audio device properties from the Windows Control Panel.\u00A0 Change your sound playback default device to something beside your soundcard.\u00A0 Click Apply and then OK.\u00A0 Then reopen the sound and audio devices properties and change it back to your soundcard.\u00A0 Then try opening DaldeLor.  If DaldeLor ever asks you to use the find soundcard feature, follow the same instructions as above.", "Audio Device Not Able To Be Set", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						if (currentPlaybackSoundDevice.Length > 0)
						{
							this.comboBox1.Items.Add(currentPlaybackSoundDevice);
						}
						if(comboBox1.Items.Count > 0)
						{
							comboBox1.SelectedIndex = 0;
						}
						else
						{
							GetAudioDevicesToChooseFromWin98();
						}
					}
				}
				catch
				{
					GetAudioDevicesToChooseFromWin98();
				}
			}
			finally
			{
				CodeAccessPermission.RevertAssert();
			}
		}

		private void GetAudioDevicesToChooseFromWin98()
		{
			RegistryPermission perm = new RegistryPermission(PermissionState.Unrestricted);
			perm.Assert();
			try
			{
				try
				{
					RegistryKey rkSounds = Registry.LocalMachine.OpenSubKey(@"Software\ClASSES\CLSID\{E0F158E1-CB04-11d0-BD4E-00A0C911CE86}\InstanceCm\"); 
					string[] arrayOfSounds = rkSounds.GetSubKeyNames();
					rkSounds.Close();
					for(int i=0;i<arrayOfSounds.Length;i++)
					{
						bool foundDirectSound = arrayOfSounds[i].StartsWith("DirectSound");
						bool foundDefault = arrayOfSounds[i].StartsWith("Default");
						if (arrayOfSounds[i] == "Options" || arrayOfSounds[i].Contains("Virtual Cable") || arrayOfSounds[i].Contains("Modem") || arrayOfSounds[i].Contains("unebite")  || foundDirectSound || foundDefault)
						{
							//don't add anything to the combo box because a virtual cable was found
						}
						else
						{
							this.comboBox1.Items.Add(arrayOfSounds[i]);
						}
					}
					if(comboBox1.Items.Count > 0)
					{
						comboBox1.SelectedIndex = 0;
					}
					else
					{
						MessageBox.Show("DaldeLor could not find any audio devices to choose from (though you may have one installed).  If this error continues, please email support@vendor.example.", "No Audio Devices Detected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						MessageBox.Show("To fix the error manually, open up the sound and audio device properties from the Windows Control Panel.\u00A0 Change your sound playback default device to something beside your soundcard.\u00A0 Click Apply and then OK.\u00A0 Then reopen the sound and audio devices properties and change it back to your soundcard.\u00A0 Then try opening DaldeLor.  If DaldeLor ever asks you to use the find soundcard feature, follow the same instructions as above.", "Audio Device Not Able To Be Set", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				catch
				{
					MessageBox.Show("DaldeLor could not find any audio devices to choose from (though you may have one installed).  If this error continues, please email support@vendor.example.", "No Audio Devices Detected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					MessageBox.Show("To fix the error manually, open up the sound and audio device properties from the Windows Control Panel.\u00A0 Change your sound playback default device to something beside your soundcard.\u00A0 Click Apply and then OK.\u00A0 Then reopen the sound and audio devices properties and change it back to your soundcard.\u00A0 Then try opening DaldeLor.  If DaldeLor ever asks you to use the find soundcard feature, follow the same instructions as above.", "Audio Device Not Able To Be Set", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			finally
			{
				CodeAccessPermission.RevertAssert();
			}
		}


		private void btnSetSoundcard_Click(object sender, System.EventArgs e) 
		{
			// The process exits whether or not the write succeeded. On failure, the modal message
			// box is dismissed first.
			setNewSoundDeviceAsDefault();
			Application.Exit();
		}




		/// <summary>
		/// Closes the top-level window with the exact title below, then starts the executable from
		/// this program's base directory and exits. Failures in either step are ignored.
		/// </summary>
		private void KillDaldeLorAndReopen()
		{
			try
			{
				int windowHandle;
				// FindWindow needs an exact title match. A window whose title differs, even by
				// version text, gives 0 and the messages are skipped.
				windowHandle = FindWindow(null, "DaldeLor v2.0.5.0");
				if (windowHandle != 0)
				{
					// SendMessage waits for the target window to process each message before
					// returning.
					SendMessage(windowHandle, WM_SYSCOMMAND, SC_CLOSE, 0);
					SendMessage(windowHandle, WM_DESTROY, 0, 0);
				}
			}  
			catch
			{
			}
			try
			{
				//We must reopen the DaldeLor application again.
				Process p = new Process();
				p.EnableRaisingEvents = false;
				// The file name is appended directly, so the base directory must end with a path
				// separator.
				p.StartInfo.FileName = GetDaldeLorDirectory() + @"DaldeLor2.exe";
				p.Start();
			}
			catch
			{
			}
			Application.Exit();
		}



		private string GetDaldeLorDirectory()
		{
			return AppDomain.CurrentDomain.BaseDirectory;
		}


		/// <summary>
		/// Writes the selected name as Playback. It keeps an existing non-empty Record value and
		/// otherwise sets Record to the same name. It then sets PreferredOnly to 1 and copies the
		/// machine-wide preferred-device count. Any exception shows the failure message.
		/// </summary>
		private void setNewSoundDeviceAsDefault()
		{
			try
			{
				RegistryPermission perm = new RegistryPermission(PermissionState.Unrestricted);
				perm.Assert();
				try
				{
					RegistryKey rkSoundMapper = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\MultiMedia\Sound Mapper\"); 
					string origRecordSetting = "";
					try
					{
						// The cast throws if Record is stored as a non-string type. The catch then
						// leaves it as "". A missing value gives null, which casts without error.
						origRecordSetting = (string)rkSoundMapper.GetValue("Record");
					}
					catch
					{
						//set it to "" (from above)
					}
					// SelectedItem is null when the list is empty. The resulting exception is passed
					// on to the outer catch, so nothing is written and the message appears.
					rkSoundMapper.SetValue("Playback", comboBox1.SelectedItem.ToString());
					// Example: Record is absent, so origRecordSetting is null, and Record becomes
					// the same name as Playback.
					if (string.IsNullOrEmpty(origRecordSetting))
					{
						rkSoundMapper.SetValue("Record", comboBox1.SelectedItem.ToString());
					}
					else
					{
						rkSoundMapper.SetValue("Record", origRecordSetting);
					}
					// An int argument is stored as a DWORD value.
					rkSoundMapper.SetValue("PreferredOnly", 1);
					// The count is copied from the machine-wide key, opened for reading only. It
					// becomes 0 when that key is missing, when the value is missing, or when the
					// value is not a DWORD.
					rkSoundMapper.SetValue("SetupPreferredAudioDevicesCount", GetPreferredAudioDevicesCount());
					// Close is reached only when every write succeeds; an exception skips it.
					rkSoundMapper.Close();
				}  
				finally
				{
					CodeAccessPermission.RevertAssert();
				}
			}
			catch
			{
				MessageBox.Show("Your default soundcard could not be set.", "Soundcard Not Set Properly", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}


		private int GetPreferredAudioDevicesCount()
		{
			int tempDeviceCount = 0;

			RegistryPermission perm = new RegistryPermission(PermissionState.Unrestricted);
			perm.Assert();
			try
			{
				RegistryKey rkControl = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\MediaResources\SetupPreferredAudioDevices\"); 
				tempDeviceCount = (int)rkControl.GetValue("SetupPreferredAudioDevicesCount");
				rkControl.Close();
			}  
			catch(Exception)
			{
				tempDeviceCount = 0;
			}
			finally
			{
				// Reverting in finally ends the assert even when the key is missing or the cast
				// fails.
				CodeAccessPermission.RevertAssert();
			}
			return tempDeviceCount;
		}


		/// <summary>
		/// Opens the sound control panel item through control.exe, but only if mmsys.cpl exists in
		/// the system directory. A missing file and a launch failure show the same message.
		/// </summary>
		private void bitmapButton1_Click(object sender, System.EventArgs e) 
		{
			string mmsysLocationToCpl = Environment.SystemDirectory + "\\mmsys.cpl";
			if (File.Exists(mmsysLocationToCpl))
			{
				try
				{
					Process p = new Process();
					p.EnableRaisingEvents = false;
					p.StartInfo.FileName = @"control.exe";
					p.StartInfo.Arguments = @"mmsys.cpl";
					p.Start();
				}
				catch(Exception)
				{
					MessageBox.Show("Could not open the mmsys.cpl file. Please go to your control panel and open the \"Sound and Audio Devices\" item.", "Error Opening Control Panel Item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				MessageBox.Show("Could not open the mmsys.cpl file. Please go to your control panel and open the \"Sound and Audio Devices\" item.", "Error Opening Control Panel Item", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Returns true only when a top-level window with exactly this title exists. Any exception
		/// gives false.
		/// </summary>
		private bool daldelorConsoleOpen()
		{
			//check whether the DaldeLor console window is open.
			string winTitle = "DaldeLor Console";
			try
			{
				int windowHandle;
				windowHandle = FindWindow(null, winTitle);
				if (windowHandle == 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}  
			catch
			{
				return false;
			}
		}
	}
}
