/*
 * Declares the managed COM interop layer for an audio component: two numbered option enums, a dual
 * interface for playback, creatable wrapper classes for playback, recording and metadata, and the
 * plumbing that connects managed handlers to the recorder's COM event. Calls on the wrapper
 * classes have no managed bodies; the runtime forwards them to the registered COM object named by
 * each class's Guid, matching members by DispId and declared order. Event subscription runs
 * through the event provider. The first handler added looks up the connection point, every handler
 * gets its own sink helper advised to it, and removing the last handler unadvises and releases the
 * connection point so the next add starts over. The provider serializes add and remove by locking
 * on itself.
 */
namespace AudioCtl {


    /// <summary>
    /// Members have implicit values numbered from 0 in declaration order: UNKNOWN 0, LINEIN 1,
    /// MICROPHONE 2, WAVEOUT 3. Inserting or reordering members shifts the number of every later
    /// member and changes the meaning of any integer already stored or passed.
    /// </summary>
    public enum DEVICELINETYPE {

        UNKNOWN,

        LINEIN,

        MICROPHONE,

        WAVEOUT,
    }



    /// <summary>
    /// Implicit values run from FF_WAVE = 0 to FF_FLAC = 8 in declaration order. Reordering or
    /// inserting members renumbers everything after the change.
    /// </summary>
    public enum FILEFORMAT {

        FF_WAVE,

        FF_MP3,

        FF_WMA,

        FF_OGG,

        FF_VOX,

        FF_AU,

        FF_AIFF,

        FF_MP4,

        FF_FLAC,
    }



    /// <summary>
    /// This is a ComImport interface marked dual and dispatchable, so it can be called through its
    /// vtable or through IDispatch by DispId. The runtime lays out the vtable from the declaration
    /// order, so methods must stay in this order with nothing inserted between them. The DispIds
    /// are not consecutive (1, 2, 7, 9, then 28 to 38) and must stay exactly as written.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.Guid("CB832D8F-4E2E-4692-8C85-25190760B89E")]
    public interface IAudioPlay {

        /// <summary>
        /// The InternalCall attribute means there is no managed implementation; the runtime routes
        /// the call to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetDeviceCount();


        /// <summary>
        /// The BSTR returned by the COM side is marshaled into a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetDeviceName([System.Runtime.InteropServices.In()] int nID);


        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetDeviceLineCount();


        [System.Runtime.InteropServices.DispId(9)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetDeviceLineName([System.Runtime.InteropServices.In()] int nID);


        /// <summary>
        /// The path goes in as a BSTR with In direction only, so nothing is copied back to the
        /// caller.
        /// </summary>
        [System.Runtime.InteropServices.DispId(28)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PlayFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFile);


        [System.Runtime.InteropServices.DispId(29)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StopPlay();


        [System.Runtime.InteropServices.DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetPlayTime();


        [System.Runtime.InteropServices.DispId(31)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTotalTime();


        [System.Runtime.InteropServices.DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void WaitPlay();


        [System.Runtime.InteropServices.DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SeekPlay([System.Runtime.InteropServices.In()] int nTime);


        [System.Runtime.InteropServices.DispId(34)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PausePlay();


        [System.Runtime.InteropServices.DispId(35)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ResumePlay();


        /// <summary>
        /// Unlike GetTotalTime, this takes a file path argument, passed in as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(36)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTotalTime2([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFile);


        /// <summary>
        /// This and GetRightOutputLevel are separate calls, so the left and right values come from
        /// two round trips to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(37)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetLeftOutputLevel();


        [System.Runtime.InteropServices.DispId(38)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetRightOutputLevel();
    }



    /// <summary>
    /// The event provider creates one of these per subscribed handler and passes it to the
    /// connection point. COM then calls TestEvent on it through the _IAudioRecordEvents interface.
    /// ClassInterfaceType.None exposes only the implemented interface to COM, and FHidden keeps the
    /// type out of type-library browsers.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IAudioRecordEvents_SinkHelper : _IAudioRecordEvents {

        /// <summary>
        /// Stays null until the provider's add accessor assigns it after Advise. The provider also
        /// reads it in remove to find the helper that matches a handler.
        /// </summary>
        public _IAudioRecordEvents_TestEventEventHandler m_TestEventDelegate;

        /// <summary>
        /// Holds the cookie returned by IConnectionPoint.Advise; remove passes it to Unadvise to
        /// detach this helper. It is 0 until Advise succeeds.
        /// </summary>
        public int m_dwCookie;

        public void TestEvent() {
            // The add accessor calls Advise before it assigns the delegate, so COM can call in
            // while the field is still null. This check drops such a call instead of throwing a
            // NullReferenceException.
            if ((this.m_TestEventDelegate != null)) {
                this.m_TestEventDelegate();
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the event provider, can create helpers.
        /// </summary>
        internal _IAudioRecordEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_TestEventDelegate = null;
        }
    }



    internal sealed partial class _IAudioRecordEvents_EventProvider : _IAudioRecordEvents_Event, System.IDisposable {

        /// <summary>
        /// Holds one sink helper per successful add. It is null before the first add and again
        /// after the last handler is removed; remove treats null as having nothing to detach.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Set once by the constructor. Init reads it each time the connection is rebuilt.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// A null value marks the provider as not connected, which makes the next add call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the event interface IID and starts a fresh helper
        /// list. FindConnectionPoint throws on a failing HRESULT before m_ConnectionPoint is
        /// assigned, so a failed lookup leaves the provider unconnected and the next add tries
        /// again.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // This is the IID of the outgoing interface; FindConnectionPoint looks the connection
            // point up by it.
            System.Guid EventGuid = new System.Guid("{57983C84-ECB2-4E96-BD1D-8360551E6A23}");
            m_ConnectionPointContainer.FindConnectionPoint(ref EventGuid, out pCP);
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public event _IAudioRecordEvents_TestEventEventHandler TestEvent {
            add {
                // Locking on this makes add and remove update the helper list and the connection
                // point together, so one thread never sees a half-initialized or half-torn-down
                // state.
                System.Threading.Monitor.Enter(this);
                try {
                    if ((m_ConnectionPoint == null)) {
                        // Runs on the first add and again after the last handler has been removed.
                        Init();
                    }
                    _IAudioRecordEvents_SinkHelper helper = new _IAudioRecordEvents_SinkHelper();
                    int cookie = 0;
                    // Advise registers the helper with the COM source and returns the cookie
                    // needed to detach it later. If Advise throws, the helper is never added to
                    // the list.
                    m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_TestEventDelegate = value;
                    // The helper is added to the list only after Advise succeeds, so every listed
                    // helper holds a valid cookie.
                    m_aEventSinkHelpers.Add(helper);
                }
                finally {
                    // The finally block releases the lock even when Init or Advise throws.
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    // When no handler was ever added, or the last one has already been removed,
                    // this is null and remove does nothing.
                    if ((m_aEventSinkHelpers != null)) {
                        // The count is taken before any removal, and the test below depends on
                        // that. With three helpers, count is 3, so removing one leaves two
                        // connected.
                        int count = m_aEventSinkHelpers.Count;
                        int i = 0;
                        if ((0 < count)) {
                            do  {
                                _IAudioRecordEvents_SinkHelper helper = ((_IAudioRecordEvents_SinkHelper)(m_aEventSinkHelpers[i]));
                                // Only the first helper whose delegate equals value is detached.
                                // If the same handler was added twice, there are two helpers, and
                                // one remove detaches just one of them.
                                if (((helper.m_TestEventDelegate != null) && ((helper.m_TestEventDelegate.Equals(value) == true)))) {
                                    m_aEventSinkHelpers.RemoveAt(i);
                                    // Unadvise uses the cookie saved at add time; after this, COM
                                    // stops calling into this helper.
                                    m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                    // A count above 1 means other helpers are still advised, so
                                    // the connection point is kept.
                                    if ((count > 1)) {
                                        break;
                                    }
                                    // The count was 1, so the last handler is gone. The connection
                                    // point's runtime wrapper is released and both fields are
                                    // nulled, so the next add re-runs Init with a fresh lookup and
                                    // list.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                    break;
                                }
                                // If no delegate matches, the loop runs to the end without
                                // changing anything.
                                i = (i + 1);
                            }
                            while ((i < count));
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        public _IAudioRecordEvents_EventProvider(object pContainer) {
            // The cast throws InvalidCastException if pContainer does not implement
            // IConnectionPointContainer. A null passes through here, and Init then fails on the
            // first add.
            m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer));
        }

        public void Dispose() {
            // Invokes Finalize through reflection, which dispatches to the most-derived override.
            // SuppressFinalize then stops the garbage collector from running the finalizer a
            // second time.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }



    /// <summary>
    /// ComImport class whose Guid is the CLSID, so new CAudioPlayClass() activates the registered
    /// COM class; FCanCreate marks it as creatable. Each member is virtual extern with
    /// InternalCall, so the runtime forwards the call to the COM object. The members, signatures
    /// and DispIds mirror IAudioPlay one for one.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.Guid("5E1B4449-B019-447E-80E0-AFBF24290BF6")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComImport()]
    public class CAudioPlayClass : IAudioPlay, CAudioPlay {

        /// <summary>
        /// The DispId and signature must stay identical to the matching IAudioPlay member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetDeviceCount();


        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern string GetDeviceName([System.Runtime.InteropServices.In()] int nID);


        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetDeviceLineCount();


        [System.Runtime.InteropServices.DispId(9)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern string GetDeviceLineName([System.Runtime.InteropServices.In()] int nID);


        /// <summary>
        /// The file path goes in as a BSTR, matching IAudioPlay.PlayFile.
        /// </summary>
        [System.Runtime.InteropServices.DispId(28)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PlayFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFile);


        [System.Runtime.InteropServices.DispId(29)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StopPlay();


        [System.Runtime.InteropServices.DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetPlayTime();


        [System.Runtime.InteropServices.DispId(31)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetTotalTime();


        [System.Runtime.InteropServices.DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void WaitPlay();


        [System.Runtime.InteropServices.DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SeekPlay([System.Runtime.InteropServices.In()] int nTime);


        [System.Runtime.InteropServices.DispId(34)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PausePlay();


        [System.Runtime.InteropServices.DispId(35)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ResumePlay();


        [System.Runtime.InteropServices.DispId(36)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetTotalTime2([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFile);


        [System.Runtime.InteropServices.DispId(37)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetLeftOutputLevel();


        [System.Runtime.InteropServices.DispId(38)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetRightOutputLevel();
    }



    /// <summary>
    /// Creatable ComImport class for recording, activated from the registered CLSID in its Guid.
    /// ComSourceInterfaces lists source interfaces as a string separated by null characters and
    /// ended by a double null; here it names _IAudioRecordEvents as the single event interface.
    /// Implementing _IAudioRecordEvents_Event makes TestEvent part of this class's public contract.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.Guid("3387A365-D5A3-4BEE-8095-C5CFD9ABE517")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("AudioCtl._IAudioRecordEvents\0\0")]
    [System.Runtime.InteropServices.ComImport()]
    public class CAudioRecordClass : IAudioRecord, CAudioRecord, _IAudioRecordEvents_Event {

        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetDeviceCount();


        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern string GetDeviceName([System.Runtime.InteropServices.In()] int nID);


        /// <summary>
        /// Takes a BSTR path, like SetOutputFileNameL, SetOutputFileNameR and SetMixerOutputFile
        /// below.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetOutputFileName([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strOutFile);


        /// <summary>
        /// Both arguments are plain integers passed by value with In direction.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StartRecord([System.Runtime.InteropServices.In()] int nChannel, [System.Runtime.InteropServices.In()] int nSampleRate);


        [System.Runtime.InteropServices.DispId(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StopRecord();


        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetDeviceLineCount();


        [System.Runtime.InteropServices.DispId(9)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern string GetDeviceLineName([System.Runtime.InteropServices.In()] int nID);


        /// <summary>
        /// Returns a double, whereas the playback class reports its times as int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(18)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetRecordTime();


        [System.Runtime.InteropServices.DispId(19)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetLeftInputLevel();


        [System.Runtime.InteropServices.DispId(20)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetRightInputLevel();


        /// <summary>
        /// LevelToDB and DBToLevel each take and return an int; the conversion happens inside the
        /// COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int LevelToDB([System.Runtime.InteropServices.In()] int nIn);


        [System.Runtime.InteropServices.DispId(22)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int DBToLevel([System.Runtime.InteropServices.In()] int nIn);


        [System.Runtime.InteropServices.DispId(23)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetSilenceLevel([System.Runtime.InteropServices.In()] int nVal);


        /// <summary>
        /// The managed bool is marshaled with the runtime's default rules for bool parameters.
        /// </summary>
        [System.Runtime.InteropServices.DispId(24)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetDetectSilence([System.Runtime.InteropServices.In()] bool bVal);


        [System.Runtime.InteropServices.DispId(25)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetSilenceTime();


        /// <summary>
        /// The COM object computes the result on each call; this class caches nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispId(27)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsRecording();


        [System.Runtime.InteropServices.DispId(28)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetCode([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strCode);


        [System.Runtime.InteropServices.DispId(29)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetOutputFileNameL([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strOutFile);


        [System.Runtime.InteropServices.DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetOutputFileNameR([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strOutFile);


        /// <summary>
        /// Both arguments go across as plain 32-bit integers.
        /// </summary>
        [System.Runtime.InteropServices.DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetOnAudioFromDevice([System.Runtime.InteropServices.In()] int nData, [System.Runtime.InteropServices.In()] int func);


        [System.Runtime.InteropServices.DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SkipCurrentSilenceBlock();


        [System.Runtime.InteropServices.DispId(34)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StartSoftMixer();


        [System.Runtime.InteropServices.DispId(35)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StopSoftMixer();


        [System.Runtime.InteropServices.DispId(36)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetMixerOutputFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strFileName);


        /// <summary>
        /// Returns a double, like the other silence and record time getters on this class.
        /// </summary>
        [System.Runtime.InteropServices.DispId(39)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetTotalSilenceTime();


        [System.Runtime.InteropServices.DispId(40)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PauseRecord();


        [System.Runtime.InteropServices.DispId(41)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ResumeRecord();


        /// <summary>
        /// Returns a BSTR that is marshaled into a managed string, with no device index argument,
        /// unlike GetDeviceName.
        /// </summary>
        [System.Runtime.InteropServices.DispId(43)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern string GetDefaultDeviceName();


        /// <summary>
        /// SetSilenceLevelL and SetSilenceLevelR take the same int parameter shape as
        /// SetSilenceLevel.
        /// </summary>
        [System.Runtime.InteropServices.DispId(44)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetSilenceLevelL([System.Runtime.InteropServices.In()] int nVal);


        [System.Runtime.InteropServices.DispId(45)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetSilenceLevelR([System.Runtime.InteropServices.In()] int nVal);


        [System.Runtime.InteropServices.DispId(46)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetSilenceTimeL();


        [System.Runtime.InteropServices.DispId(47)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetSilenceTimeR();


        [System.Runtime.InteropServices.DispId(48)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetRecordTimeL();


        [System.Runtime.InteropServices.DispId(49)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern double GetRecordTimeR();


        /// <summary>
        /// The method: target applies InternalCall to the event's add and remove accessors. They
        /// have no managed bodies, so the runtime handles subscription for this COM type.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _IAudioRecordEvents_TestEventEventHandler TestEvent;
    }



    /// <summary>
    /// Creatable ComImport class for metadata, activated from the registered CLSID in its Guid. Its
    /// four members are virtual extern and forwarded by the runtime to the COM object by DispId.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.Guid("F8328AE6-2FA8-487A-83F5-33E2CACEC9E4")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComImport()]
    public class CMetaDataClass : IMetaData, CMetaData {

        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Update();


        /// <summary>
        /// The picture path goes in as a BSTR, as it does for ExtractImage.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EmbedImage([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strPicFile);


        [System.Runtime.InteropServices.DispId(11)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveImage();


        [System.Runtime.InteropServices.DispId(12)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ExtractImage([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strPicFile);
    }
}
