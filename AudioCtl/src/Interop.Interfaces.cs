namespace AudioCtl {


    /// <summary>
    /// The recording interface. Its members are those of CAudioRecordClass, in the same order and with
    /// the same DispIds, because calls go through its vtable slots.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.Guid("D342FFD4-9884-4E4A-A72F-5E3CFA2CF3BB")]
    public interface IAudioRecord {

        /// <summary>
        /// The DispIds in this interface skip 3, 8, 10 to 17, 26, 31, 37, 38 and 42. The gaps must
        /// stay, and a new member goes at the end with the component's own DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetDeviceCount();


        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetDeviceName([System.Runtime.InteropServices.In()] int nID);


        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetOutputFileName([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strOutFile);


        /// <summary>
        /// Channels come first and the sample rate second. The example passes 2 and 44100. Both
        /// parameters are int, so swapping them at a call site still compiles.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StartRecord([System.Runtime.InteropServices.In()] int nChannel, [System.Runtime.InteropServices.In()] int nSampleRate);


        [System.Runtime.InteropServices.DispId(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StopRecord();


        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetDeviceLineCount();


        [System.Runtime.InteropServices.DispId(9)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetDeviceLineName([System.Runtime.InteropServices.In()] int nID);


        /// <summary>
        /// The recording times are double, while IAudioPlay's times are int. The example prints
        /// this value with two decimals and labels it seconds.
        /// </summary>
        [System.Runtime.InteropServices.DispId(18)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetRecordTime();


        [System.Runtime.InteropServices.DispId(19)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetLeftInputLevel();


        [System.Runtime.InteropServices.DispId(20)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetRightInputLevel();


        [System.Runtime.InteropServices.DispId(21)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int LevelToDB([System.Runtime.InteropServices.In()] int nIn);


        [System.Runtime.InteropServices.DispId(22)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int DBToLevel([System.Runtime.InteropServices.In()] int nIn);


        [System.Runtime.InteropServices.DispId(23)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetSilenceLevel([System.Runtime.InteropServices.In()] int nVal);


        /// <summary>
        /// Without MarshalAs, a bool on a COM interface method marshals as VARIANT_BOOL. Adding a
        /// MarshalAs with another type changes what the component receives.
        /// </summary>
        [System.Runtime.InteropServices.DispId(24)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDetectSilence([System.Runtime.InteropServices.In()] bool bVal);


        [System.Runtime.InteropServices.DispId(25)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetSilenceTime();


        /// <summary>
        /// The bool return marshals as VARIANT_BOOL by default, the same as the parameter of
        /// SetDetectSilence.
        /// </summary>
        [System.Runtime.InteropServices.DispId(27)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool IsRecording();


        /// <summary>
        /// SetCode has DispId 28 here and PlayFile has 28 in IAudioPlay. DispIds are scoped to one
        /// interface, so the two do not conflict.
        /// </summary>
        [System.Runtime.InteropServices.DispId(28)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetCode([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strCode);


        /// <summary>
        /// The L and R variants sit at DispIds 29 and 30, apart from SetOutputFileName at 4. They
        /// must keep those numbers and this position.
        /// </summary>
        [System.Runtime.InteropServices.DispId(29)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetOutputFileNameL([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strOutFile);


        [System.Runtime.InteropServices.DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetOutputFileNameR([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strOutFile);


        [System.Runtime.InteropServices.DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetOnAudioFromDevice([System.Runtime.InteropServices.In()] int nData, [System.Runtime.InteropServices.In()] int func);


        [System.Runtime.InteropServices.DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SkipCurrentSilenceBlock();


        [System.Runtime.InteropServices.DispId(34)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StartSoftMixer();


        [System.Runtime.InteropServices.DispId(35)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StopSoftMixer();


        [System.Runtime.InteropServices.DispId(36)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetMixerOutputFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFileName);


        [System.Runtime.InteropServices.DispId(39)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetTotalSilenceTime();


        [System.Runtime.InteropServices.DispId(40)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PauseRecord();


        [System.Runtime.InteropServices.DispId(41)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ResumeRecord();


        [System.Runtime.InteropServices.DispId(43)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetDefaultDeviceName();


        [System.Runtime.InteropServices.DispId(44)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetSilenceLevelL([System.Runtime.InteropServices.In()] int nVal);


        [System.Runtime.InteropServices.DispId(45)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetSilenceLevelR([System.Runtime.InteropServices.In()] int nVal);


        [System.Runtime.InteropServices.DispId(46)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetSilenceTimeL();


        [System.Runtime.InteropServices.DispId(47)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetSilenceTimeR();


        [System.Runtime.InteropServices.DispId(48)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetRecordTimeL();


        [System.Runtime.InteropServices.DispId(49)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        double GetRecordTimeR();
    }



    /// <summary>
    /// The metadata interface. Its members are those of CMetaDataClass, in the same order and with the
    /// same DispIds, gaps included.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.Guid("8D272481-8925-4E53-A35D-F31C601C130D")]
    public interface IMetaData {

        /// <summary>
        /// IMetaData is dual, so Update takes the first vtable slot after the seven IUnknown and
        /// IDispatch methods, whatever its DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Update();


        [System.Runtime.InteropServices.DispId(10)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EmbedImage([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strPicFile);


        [System.Runtime.InteropServices.DispId(11)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveImage();


        [System.Runtime.InteropServices.DispId(12)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ExtractImage([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strPicFile);
    }



    /// <summary>
    /// CAudioPlay shares IAudioPlay's GUID. Because of the CoClass attribute, new CAudioPlay() in
    /// C# creates a CAudioPlayClass and returns it as this interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("CB832D8F-4E2E-4692-8C85-25190760B89E")]
    [System.Runtime.InteropServices.CoClass(typeof(CAudioPlayClass))]
    public interface CAudioPlay : IAudioPlay {
    }



    /// <summary>
    /// CAudioRecord also inherits _IAudioRecordEvents_Event, so code holding a CAudioRecord can
    /// subscribe to TestEvent without a cast.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("D342FFD4-9884-4E4A-A72F-5E3CFA2CF3BB")]
    [System.Runtime.InteropServices.CoClass(typeof(CAudioRecordClass))]
    public interface CAudioRecord : IAudioRecord, _IAudioRecordEvents_Event {
    }



    /// <summary>
    /// CMetaData shares IMetaData's GUID. The CoClass attribute makes new CMetaData() create a
    /// CMetaDataClass.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("8D272481-8925-4E53-A35D-F31C601C130D")]
    [System.Runtime.InteropServices.CoClass(typeof(CMetaDataClass))]
    public interface CMetaData : IMetaData {
    }



    /// <summary>
    /// The recorder's event interface. The provider looks up the connection point by this GUID.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.Guid("57983C84-ECB2-4E96-BD1D-8360551E6A23")]
    public interface _IAudioRecordEvents {

        /// <summary>
        /// The component calls this event through IDispatch by DispId 1. The sink's method must
        /// keep this empty signature and return type to match the handler delegate.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void TestEvent();
    }



    /// <summary>
    /// ComVisible(false) keeps the managed delegate type out of what COM sees. Handlers reach the
    /// component only through the sink.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAudioRecordEvents_TestEventEventHandler();



    /// <summary>
    /// The event interface of the recorder. Adding and removing handlers goes to the provider that
    /// the ComEventInterface attribute names.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(_IAudioRecordEvents), typeof(_IAudioRecordEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface _IAudioRecordEvents_Event {

        /// <summary>
        /// The event is declared in an interface and has no body. Its add and remove run in
        /// whichever provider the ComEventInterface attribute names.
        /// </summary>
        event _IAudioRecordEvents_TestEventEventHandler TestEvent;
    }



    internal sealed partial class _IAudioRecordEvents_EventProvider {

        /// <summary>
        /// Dispose also runs this method, through reflection, and then suppresses finalization. The
        /// cleanup takes the same lock as add and remove.
        /// </summary>
        ~_IAudioRecordEvents_EventProvider() {
            System.Threading.Monitor.Enter(this);
            try {
                // Every sink still advised is unadvised by its cookie, then the connection point
                // is released.
                if ((m_ConnectionPoint != null)) {
                    // After the last remove, m_ConnectionPoint and the list are both null, so this
                    // block is skipped. The list is never read when no connection point is held.
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((0 < count)) {
                        do  {
                            _IAudioRecordEvents_SinkHelper helper = ((_IAudioRecordEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                            // An exception from Unadvise leaves the loop for the empty catch and
                            // is discarded. The sinks after it are not unadvised, and the
                            // connection point is not released.
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            i = (i + 1);
                        }
                        while ((i < count));
                    }
                    // ReleaseComObject drops this wrapper's reference to the connection point. The
                    // field still holds the released wrapper afterwards.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (System.Exception) {
            }
            finally {
                // Exit runs in finally, so the lock taken above is released even when the catch
                // has swallowed an exception.
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
