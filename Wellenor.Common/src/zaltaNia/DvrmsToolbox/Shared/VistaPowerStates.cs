/*
 * Tracks three power conditions (whether the display is on, whether the machine runs on AC power,
 * and whether away mode is active) by subscribing to power-setting notifications, either through a
 * hidden message-only window or through a service control handler. Both paths end in
 * ServicePowerCtrlHandler, which reads the POWERBROADCAST_SETTING block at the event-data pointer
 * and updates volatile flags exposed by DisplayOn, OnAc and AwayMode. A caller picks one
 * registration method, which stores the notification handles in fields that Dispose later
 * unregisters. Until a notification arrives, the flags read as display on, on AC, and away mode
 * off.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
    //dual use: service/message only wndw

    public class VistaPowerStates : IDisposable
    {
        //constants
        const Int32 WM_POWERBROADCAST = 0x0218;

        /// <summary>
        /// Event codes carried in the wParam of WM_POWERBROADCAST, or in dwEventType on the service
        /// path; only PBT_POWERSETTINGCHANGE is acted on below.
        /// </summary>
        const Int32 PBT_APMQUERYSUSPEND = 0x0000;
        const Int32 PBT_APMQUERYSTANDBY = 0x0001;
        const Int32 PBT_APMQUERYSUSPENDFAILED = 0x0002;
        const Int32 PBT_APMQUERYSTANDBYFAILED = 0x0003;
        const Int32 PBT_APMSUSPEND = 0x0004;
        const Int32 PBT_APMSTANDBY = 0x0005;
        const Int32 PBT_APMRESUMECRITICAL = 0x0006;
        const Int32 PBT_APMRESUMESUSPEND = 0x0007;
        const Int32 PBT_APMRESUMESTANDBY = 0x0008;
        const Int32 PBT_APMBATTERYLOW = 0x0009;
        const Int32 PBT_APMPOWERSTATUSCHANGE = 0x000A;
        const Int32 PBT_APMOEMEVENT = 0x000B;
        const Int32 PBT_APMRESUMEAUTOMATIC = 0x0012;
        const Int32 PBT_POWERSETTINGCHANGE = 0x8013;

        /// <summary>
        /// Tells RegisterPowerSettingNotification whether the recipient handle is a window handle
        /// or a service status handle.
        /// </summary>
        const Int32 DEVICE_NOTIFY_WINDOW_HANDLE = 0x0000;
        const Int32 DEVICE_NOTIFY_SERVICE_HANDLE = 0x0001;

        /// <summary>
        /// Using this value as the parent makes CreateHandle build a message-only window, which has
        /// no UI but still receives messages sent to its handle.
        /// </summary>
        const Int32 HWND_MESSAGE = -3;

        //new Guids for Vista
        static Guid GUID_BATTERY_PERCENTAGE_REMAINING = new Guid("A7AD8041-B45A-4CAE-87A3-EECBB468A9E1");
        /// <summary>
        /// Each notification names its setting by GUID in PowerSetting, and the handler compares it
        /// against these fields; only the AC/DC source, away mode and monitor GUIDs are registered.
        /// </summary>
        static Guid GUID_MONITOR_POWER_ON = new Guid("{02731015-4510-4526-99e6-e5a17ebd1aea}");
        static Guid GUID_ACDC_POWER_SOURCE = new Guid(0x5d3e9a59, 0xe9D5, 0x4b00, 0xa6, 0xbd, 0xff, 0x34, 0xff, 0x51, 0x65, 0x48);
        static Guid GUID_POWERSCHEME_PERSONALITY = new Guid(0x245d8541, 0x3943, 0x4422, 0xb0, 0x25, 0x13, 0xa7, 0x84, 0xf6, 0x79, 0xb7);
        static Guid GUID_MAX_POWER_SAVINGS = new Guid(0xa1841308, 0x3541, 0x4fab, 0xbc, 0x81, 0xf7, 0x15, 0x56, 0xf2, 0x0b, 0x4a);
        static Guid GUID_MIN_POWER_SAVINGS = new Guid(0x8c5e7fda, 0xe8bf, 0x4a96, 0x9a, 0x85, 0xa6, 0xe2, 0x3a, 0x8c, 0x63, 0x5c);
        static Guid GUID_TYPICAL_POWER_SAVINGS = new Guid(0x381b4222, 0xf694, 0x41f0, 0x96, 0x85, 0xff, 0x5b, 0xb2, 0x60, 0xdf, 0x2e);
        static Guid GUID_SYSTEM_AWAYMODE = new Guid("98a7f580-01f7-48aa-9c0f-44352c29e5C0");

        //w32 structures

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        internal struct POWERBROADCAST_SETTING
        {
            /// <summary>
            /// Header shared by every power-setting notification: a 16-byte Guid and a 4-byte
            /// length, so with Pack = 4 the payload starts at byte offset 20.
            /// </summary>
            public Guid PowerSetting;
            public Int32 DataLength;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        internal struct POWERBROADCAST_SETTING_OTHER
        {
            /// <summary>
            /// The header followed by a 4-byte payload, read by the handler for the away mode,
            /// monitor and AC/DC settings.
            /// </summary>
            public Guid PowerSetting;
            public Int32 DataLength;
            public Int32 Data;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        internal struct POWERBROADCAST_SETTING_PERSONALITY
        {
            /// <summary>
            /// The header followed by a 16-byte Guid payload, used for the power scheme personality
            /// setting.
            /// </summary>
            public Guid PowerSetting;
            public Int32 DataLength;
            public Guid Data;
        }

        /// <summary>
        /// Payload values of the AC/DC source setting; the handler treats PoAc as on AC, treats
        /// PoDc and PoHot as not on AC, and leaves the flag alone for anything else.
        /// </summary>
        private enum SYSTEM_POWER_CONDITION : int
        {
            PoAc = 0,
            PoDc,
            PoHot,
            PoConditionMaximum
        }

        //PowerRegisterSuspendResumeNotification API
        //Writing a Power-Managed Service
        delegate int PowerCtrlHandlerEx(int dwControl, int dwEventType, IntPtr lpEventData, IntPtr lpContext);

        //Writing a Power-Managed Service
        [DllImport("User32", EntryPoint = "RegisterPowerSettingNotification", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr RegisterPowerSettingNotification(IntPtr hRecipient, ref Guid PowerSettingGuid, Int32 Flags);

        [DllImport("User32", EntryPoint = "UnregisterPowerSettingNotification", CallingConvention = CallingConvention.StdCall)]
        static extern bool UnregisterPowerSettingNotification(IntPtr handle);

        /// <summary>
        /// Returns the service status handle that is then passed as the recipient with
        /// DEVICE_NOTIFY_SERVICE_HANDLE.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern IntPtr RegisterServiceCtrlHandlerEx(string lpServiceName, PowerCtrlHandlerEx cbex, IntPtr context);

        //sink
        sealed class MessageOnlyWindow : NativeWindow, IDisposable
        {
            /// <summary>
            /// Has the same signature as the service handler, so ServicePowerCtrlHandler can serve
            /// both the window path and the service path.
            /// </summary>
            public event PowerCtrlHandlerEx PowerChange;

            public MessageOnlyWindow()
            {
                // The handle is created in the constructor so that Handle is valid for
                // registration as soon as the object exists.
                CreateParams Params = new CreateParams();
                Params.Parent = new IntPtr(VistaPowerStates.HWND_MESSAGE);
                CreateHandle(Params);
            }

            ~MessageOnlyWindow()
            {
                Dispose(false);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Destroys the native window only if one exists; the disposing flag is not consulted,
            /// so a call from the finalizer does the same work.
            /// </summary>
            void Dispose(Boolean disposing)
            {
                if (this.Handle != IntPtr.Zero)
                {
                    DestroyHandle();
                }
            }

            /// <summary>
            /// Adapts a window message to the service-handler shape: dwControl is 0, wParam becomes
            /// the event type, lParam becomes the event-data pointer, and there is no context.
            /// </summary>
            private void OnPowerChange(Message m)
            {
                if (PowerChange != null)
                {
                    PowerChange(0, (Int32)m.WParam, m.LParam, IntPtr.Zero);
                }
                //the return values get ignored for notifications
            }

            //sink

            protected sealed override void WndProc(ref Message m)
            {
                // Only power-setting changes are forwarded. Every message, forwarded or not, still
                // goes on to base.WndProc for default handling.
                if (m.Msg == VistaPowerStates.WM_POWERBROADCAST)
                {
                    switch ((int)m.WParam)
                    {
                        case VistaPowerStates.PBT_POWERSETTINGCHANGE:
                            //more information: http://msdn.microsoft.com/en-us/library/microsoft.win32.powermodechangedeventargs.aspx
                            //and http://stackoverflow.com/questions/2202828/powermodechangedeventhandler-never-raised
                            //(events are source dependant, ie: serive vs. app)
                            OnPowerChange(m);
                            break;
                    }
                }
                base.WndProc(ref m);
            }

            //from Win API;  Writing a Power-Managed Application
            //http://msdn.microsoft.com/en-us/library/aa373130(VS.85).aspx
            private void PowerSettingChange(Message m)
            {
                // Computes the payload address as lParam plus the header size; for example, an
                // lParam of 0x1000 puts the payload at 0x1014. The Int32 payload is read only when
                // DataLength equals 4, and any exception is logged rather than rethrown.
                try
                {
                    POWERBROADCAST_SETTING pbs =
                        (POWERBROADCAST_SETTING)Marshal.PtrToStructure(m.LParam, typeof(POWERBROADCAST_SETTING));

                    IntPtr ptr = new IntPtr(m.LParam.ToInt32() +
                        Marshal.SizeOf(pbs));

                    if (pbs.PowerSetting == GUID_POWERSCHEME_PERSONALITY)
                    {
                    }
                    else
                        if (pbs.DataLength == Marshal.SizeOf(typeof(Int32))) //int 32
                        {
                            Int32 other = (Int32)Marshal.PtrToStructure(ptr, typeof(Int32));

                            if (pbs.PowerSetting == GUID_BATTERY_PERCENTAGE_REMAINING)
                            {
                            }
                            else
                                if (pbs.PowerSetting == GUID_MONITOR_POWER_ON)
                                {
                                }
                                else
                                    if (pbs.PowerSetting == GUID_ACDC_POWER_SOURCE)
                                    {
                                    }
                        }
                }
                catch (Exception er)
                {
                    FileLogger.Log("PowerSettingChange: {0}", er.ToString());
                }
            }
        }

        /// <summary>
        /// Ignores dwControl and every event type except a power-setting change. Payload values
        /// outside the cases listed leave the matching flag as it was, so 0 and 1 are the only
        /// values that change the display and away-mode flags.
        /// </summary>
        int ServicePowerCtrlHandler(Int32 dwControl, Int32 dwEventType, IntPtr lpEventData, IntPtr lpContext)
        {
            try
            {
                if (dwEventType == PBT_POWERSETTINGCHANGE)
                {
                    // The header is read first because its GUID decides which struct layout to
                    // marshal from the same pointer next.
                    POWERBROADCAST_SETTING pbs =
                        (POWERBROADCAST_SETTING)Marshal.PtrToStructure(lpEventData, typeof(POWERBROADCAST_SETTING));

                    if (pbs.PowerSetting == GUID_POWERSCHEME_PERSONALITY)
                    {
                        POWERBROADCAST_SETTING_PERSONALITY pbp =
                            (POWERBROADCAST_SETTING_PERSONALITY)Marshal.PtrToStructure(lpEventData, typeof(POWERBROADCAST_SETTING_PERSONALITY));
                    }
                    else
                    {
                        // Away mode, monitor state and power source all carry an Int32 payload, so
                        // one read covers all three settings.
                        POWERBROADCAST_SETTING_OTHER pbo =
                            (POWERBROADCAST_SETTING_OTHER)Marshal.PtrToStructure(lpEventData, typeof(POWERBROADCAST_SETTING_OTHER));

                        if (pbo.PowerSetting == GUID_SYSTEM_AWAYMODE)
                        {
                            switch (pbo.Data)
                            {
                                case 0:
                                    _awayMode = false;
                                    break;
                                case 1:
                                    _awayMode = true;
                                    break;
                            }
                        }
                        else
                            if (pbo.PowerSetting == GUID_MONITOR_POWER_ON)
                            {
                                switch (pbo.Data)
                                {
                                    case 0:
                                        _displayOn = false;
                                        break;
                                    case 1:
                                        _displayOn = true;
                                        break;
                                }
                            }
                            else
                                if (pbo.PowerSetting == GUID_ACDC_POWER_SOURCE)
                                {
                                    switch (pbo.Data)
                                    {
                                        case (int)SYSTEM_POWER_CONDITION.PoAc:
                                            _onAc = true;
                                            break;

                                        case (int)SYSTEM_POWER_CONDITION.PoDc:
                                        case (int)SYSTEM_POWER_CONDITION.PoHot:
                                            _onAc = false;
                                            break;
                                    }
                                }
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.Log("ServicePowerCtrlHandler: {0}", ex.ToString());
            }

            // Always 0, whether the event was handled, ignored, or caused a logged exception.
            return 0;
        }

        /// <summary>
        /// Notification handles returned by RegisterPowerSettingNotification. Zero means not
        /// registered; Dispose unregisters each nonzero handle and then sets it back to zero.
        /// </summary>
        IntPtr hPowerSrc = IntPtr.Zero;
        IntPtr hBattCapacity = IntPtr.Zero;
        IntPtr hMonitorOn = IntPtr.Zero;
        IntPtr hPowerScheme = IntPtr.Zero;
        IntPtr hAwayMode = IntPtr.Zero;

        /// <summary>
        /// Volatile because the flags are written on the window thread or on the service control
        /// thread, and read through the properties from any thread.
        /// </summary>
        volatile Boolean _displayOn = true;
        volatile Boolean _onAc = true;

        public Boolean DisplayOn
        {
            get
            {
                return _displayOn;
            }
        }

        volatile Boolean _awayMode = false;
        public Boolean AwayMode
        {
            get
            {
                return _awayMode;
            }
        }

        public Boolean OnAc
        {
            get
            {
                return _onAc;
            }
        }

        // IDisposable:
        private Boolean disposed = false;

        /// <summary>
        /// The finalizer only unregisters the notification handles; the window is left to its own
        /// finalizer.
        /// </summary>
        ~VistaPowerStates()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// This field keeps the message-only window, and its subscription to the handler, alive
        /// until this object is disposed.
        /// </summary>
        MessageOnlyWindow mow;

        /// <summary>
        /// The window belongs to the calling thread, so notifications are delivered only while that
        /// thread processes messages.
        /// </summary>
        public void RegisterForPowerNotifications()
        {
            try
            {
                //Writing a Power-Managed Application
                mow = new MessageOnlyWindow();
                // The handler is attached before registering because the system delivers a
                // setting's current value right after registration; attaching first lets that
                // initial notification set the flags.
                mow.PowerChange += new PowerCtrlHandlerEx(ServicePowerCtrlHandler);
                hPowerSrc = RegisterPowerSettingNotification(mow.Handle,
                                 ref GUID_ACDC_POWER_SOURCE, DEVICE_NOTIFY_WINDOW_HANDLE);
                hAwayMode = RegisterPowerSettingNotification(mow.Handle,
                                 ref GUID_SYSTEM_AWAYMODE, DEVICE_NOTIFY_WINDOW_HANDLE);
                hMonitorOn = RegisterPowerSettingNotification(mow.Handle,
                                 ref GUID_MONITOR_POWER_ON, DEVICE_NOTIFY_WINDOW_HANDLE);
            }
            catch (Exception er)
            {
                FileLogger.Log("RegisterForPowerNotifications: {0}", er.ToString());
                throw er;
            }
        }

        /// <summary>
        /// Holding the delegate in a field keeps it reachable while native code holds a pointer to
        /// it; a collected delegate would leave the service control callback pointing at freed
        /// code.
        /// </summary>
        PowerCtrlHandlerEx _changeCallback;

        /// <summary>
        /// For code running as the service named ServiceName. Callbacks arrive on the service
        /// control dispatcher rather than through a window, so no message loop is needed.
        /// </summary>
        public void RegisterServiceForPowerNotifications(string ServiceName)
        {
            try
            {
                _changeCallback = new PowerCtrlHandlerEx(ServicePowerCtrlHandler);

                //Writing a Power-Managed Service
                //receives messages even when no ui active:
                IntPtr service_handle = RegisterServiceCtrlHandlerEx(ServiceName, _changeCallback, IntPtr.Zero);

                hPowerSrc = RegisterPowerSettingNotification(service_handle,
                                 ref GUID_ACDC_POWER_SOURCE, DEVICE_NOTIFY_SERVICE_HANDLE);
                hAwayMode = RegisterPowerSettingNotification(service_handle,
                                 ref GUID_SYSTEM_AWAYMODE, DEVICE_NOTIFY_SERVICE_HANDLE);
                hMonitorOn = RegisterPowerSettingNotification(service_handle,
                                 ref GUID_MONITOR_POWER_ON, DEVICE_NOTIFY_SERVICE_HANDLE);
            }
            catch (Exception er)
            {
                // Logs the service name ahead of the exception text, then rethrows.
                FileLogger.Log("RegisterForPowerNotifications: {1} {0}", er.ToString(), ServiceName);
                throw er;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unregisters native notification handles on both the Dispose and finalizer paths. The
        /// managed window is disposed only when disposing is true, since during finalization it may
        /// already have been finalized.
        /// </summary>
        protected void Dispose(Boolean disposing)
        {
            if (!disposed)
            {
                if (hPowerSrc != IntPtr.Zero)
                {
                    UnregisterPowerSettingNotification(hPowerSrc);
                    hPowerSrc = IntPtr.Zero;
                }

                if (hPowerScheme != IntPtr.Zero)
                {
                    UnregisterPowerSettingNotification(hPowerScheme);
                    hPowerScheme = IntPtr.Zero;
                }

                if (hBattCapacity != IntPtr.Zero)
                {
                    UnregisterPowerSettingNotification(hBattCapacity);
                    hBattCapacity = IntPtr.Zero;
                }

                if (hMonitorOn != IntPtr.Zero)
                {
                    UnregisterPowerSettingNotification(hMonitorOn);
                    hMonitorOn = IntPtr.Zero;
                }

                if (hAwayMode != IntPtr.Zero)
                {
                    UnregisterPowerSettingNotification(hAwayMode);
                    hAwayMode = IntPtr.Zero;
                }

                // Setting mow to null after disposal keeps a repeated call from disposing the
                // window twice.
                if (disposing && mow != null)
                {
                    mow.Dispose();
                    mow = null;
                }
            }
        }
    }
}
