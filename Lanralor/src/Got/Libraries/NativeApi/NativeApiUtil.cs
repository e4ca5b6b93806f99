/*
 * Wraps native Windows functions through P/Invoke: window lookup, focus, placement and flashing,
 * key state and hotkeys from user32.dll, plus memory, clock, power and GPS functions from
 * coredll.dll and gpsapi.dll. The structs mirror native layouts that are passed by reference, and
 * the constants are message, command, flag and state codes fed to those calls. A few managed
 * helpers turn native status codes into exceptions or booleans. Calls come in acquire and release
 * pairs that callers must match, such as AllocNativeMem with FreeNativeMem and
 * SetGpsPowerRequirement with ReleaseGpsPowerRequirement.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Got.Libraries.NativeApi
{
public static class NativeApiUtil
{
    /// <summary>
    /// Callback for EnumWindows and EnumChildWindows; it receives each window handle and the lParam
    /// given to the enumeration, and a nonzero return continues the walk.
    /// </summary>
    public delegate int EnumWindowsProc(nint win, int lParam);

    /// <summary>
    /// Field order and 16-bit widths match the native SYSTEMTIME layout because the struct is
    /// passed by reference, so reordering the fields would scramble the date.
    /// </summary>
    public struct SystemTime
    {
        public short wYear;
        public short wMonth;
        public short wDayOfWeek;
        public short wDay;
        public short wHour;
        public short wMinute;
        public short wSecond;
        public short wMilliseconds;
    }

    /// <summary>
    /// cbSize must hold the marshaled size of this struct before FlashWindowEx is called, and
    /// dwFlags takes a combination of the FLASHW_ values below.
    /// </summary>
    public struct FLASHWINFO
    {
        public int cbSize;
        public nint hwnd;
        public int dwFlags;
        public int uCount;
        public int dwTimeout;
    }

    public struct POINT
    {
        public int x;
        public int y;
    }

    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    /// <summary>
    /// length must hold the marshaled size of this struct before GetWindowPlacement or
    /// SetWindowPlacement; POINT and RECT are nested by value, so the layout stays flat.
    /// </summary>
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public POINT ptMinPosition;
        public POINT ptMaxPosition;
        public RECT rcNormalPosition;
    }

    public const int WM_COMMAND = 0x0111;         // 273
    public const int WM_SYSCOMMAND = 0x0112;      // 274
    public const int SW_NORMAL = 1;
    public const int SW_MAXIMIZE = 3;
    public const int SW_SHOWNOACTIVATE = 4;
    public const int SW_MINIMIZED = 6;
    public const int SW_RESTORE = 9;
    public const int SC_RESTORE = 0xF120;         // 61728
    public const int SC_CLOSE = 0xF060;           // 61536
    public const int SC_MAXIMIZE = 0xF030;        // 61488
    public const int SC_MINIMIZE = 0xF020;        // 61472
    /// <summary>
    /// Indices passed as nIndex to GetWindowLong to read style or extended-style bits.
    /// </summary>
    public const int GWL_STYLE = -16;
    public const int GWL_EXSTYLE = -20;
    public const int FLASHW_STOP = 0;
    public const int FLASHW_CAPTION = 0x00000001;
    public const int FLASHW_TRAY = 0x00000002;
    /// <summary>
    /// 0x03 equals FLASHW_CAPTION | FLASHW_TRAY (0x01 | 0x02).
    /// </summary>
    public const int FLASHW_ALL = 0x00000003;
    public const int FLASHW_TIMER = 0x00000004;
    /// <summary>
    /// 0x0C contains the FLASHW_TIMER bit 0x04 plus 0x08, so OR-ing it with FLASHW_TIMER changes
    /// nothing.
    /// </summary>
    public const int FLASHW_TIMERNOFG = 0x0000000C;
    public const int WM_MOUSEMOVE = 0x0200;       // 512
    public const int WM_LBUTTONDOWN = 0x0201;     // 513
    public const int WM_LBUTTONUP = 0x0202;       // 514
    public const int WM_LBUTTONDBLCLK = 0x0203;   // 515
    public const int WM_RBUTTONDOWN = 0x0204;     // 516
    public const int WM_RBUTTONUP = 0x0205;       // 517
    public const int WM_RBUTTONDBLCLK = 0x0206;   // 518
    public const int WM_MBUTTONDOWN = 0x0207;     // 519
    public const int WM_MBUTTONUP = 0x0208;       // 520
    public const int WM_MBUTTONDBLCLK = 0x0209;   // 521
    public const int WM_MOUSEWHEEL = 0x020A;      // 522
    /// <summary>
    /// High bit of the 16-bit key state, which is set while the key is down.
    /// </summary>
    public const int KEY_PRESSED = 0x8000;        // 32768
    public const int WM_QUERYENDSESSION = 0x0011; // 17
    public const int LMEM_ZEROINIT = 0x0040;      // 64
    public const int WM_HOTKEY = 0x0312;          // 786
    public const int WM_KEYDOWN = 0x0100;         // 256
    /// <summary>
    /// Bit flags OR-ed into the modifiers argument of RegisterHotkey; for example, Ctrl+Shift is
    /// 0x0002 | 0x0004 = 0x0006.
    /// </summary>
    public const int HKM_ALT = 0x0001;
    public const int HKM_CONTROL = 0x0002;
    public const int HKM_SHIFT = 0x0004;
    public const int HKM_WIN = 0x0008;

    public enum PowerState
    {
        PWRUNSPECIFIED = -1,
        FULL = 0x00,
        LOW = 0x01,
        STANDBY = 0x02,
        SLEEP = 0x03,
        OFF = 0x04,
        PWRMAX = 0x05
    }

    public const int POWER_NAME = 0x00000001;
    public const int POWER_FORCE = 0x00001000;
    /// <summary>
    /// Of these private bits, only POWER_STATE_ON and POWER_STATE_BACKLIGHTON are read, by
    /// IsDisplayOn.
    /// </summary>
    private const int POWER_STATE_ON = 0x00010000;
    private const int POWER_STATE_OFF = 0x00020000;
    private const int POWER_STATE_CRITICAL = 0x00040000;
    private const int POWER_STATE_BOOT = 0x00080000;
    private const int POWER_STATE_IDLE = 0x00100000;
    private const int POWER_STATE_SUSPEND = 0x00200000;
    private const int POWER_STATE_UNATTENDED = 0x00400000;
    private const int POWER_STATE_RESET = 0x00800000;
    private const int POWER_STATE_USERIDLE = 0x01000000;
    private const int POWER_STATE_BACKLIGHTON = 0x02000000;
    private const int POWER_STATE_PASSWORD = 0x10000000;

    public enum PpnMessage
    {
        PPN_REEVALUATESTATE = 1,
        PPN_POWERCHANGE = 2,
        PPN_UNATTENDEDMODE = 3,
        PPN_OEMBASE = 0x00010000,
        PPN_SUSPENDKEYPRESSED = 0x00000004,
        PPN_SUSPENDKEYRELEASED = 0x00000005,
        PPN_APPBUTTONPRESSED = 0x00000006,
        /// <summary>
        /// Shares the value 4 with PPN_SUSPENDKEYPRESSED, so the two names cannot be told apart
        /// once converted to a number.
        /// </summary>
        PPN_POWERBUTTONPRESSED = PPN_SUSPENDKEYPRESSED
    }

    [DllImport("coredll.dll")]
    public static extern nint LocalAlloc(int flags, int byteCount);

    /// <summary>
    /// Requests zero-filled memory with LMEM_ZEROINIT and turns a null handle into
    /// OutOfMemoryException, so a zero pointer is never returned; the block must later be freed
    /// with FreeNativeMem.
    /// </summary>
    static public nint AllocNativeMem(int byteCount)
    {
        nint ptr = LocalAlloc(LMEM_ZEROINIT, byteCount);
        if (ptr == IntPtr.Zero)
        {
            throw new OutOfMemoryException();
        }
        return ptr;
    }

    [DllImport("coredll.dll")]
    public static extern nint LocalFree(nint hMem);

    /// <summary>
    /// LocalFree returns null on success and the handle on failure, so any nonzero result is raised
    /// as InvalidOperationException.
    /// </summary>
    public static void FreeNativeMem(nint hMem)
    {
        if (LocalFree(hMem) != IntPtr.Zero)
        {
            throw new InvalidOperationException();
        }
    }

    [DllImport("user32.dll")]
    public static extern short GetKeyState(int key);

    [DllImport("user32.dll", EntryPoint = "RegisterHotKey")]
    public static extern bool RegisterHotkey(nint win, int id, int modifiers, int vkc);

    [DllImport("user32.dll", EntryPoint = "UnregisterHotKey")]
    public static extern bool UnregisterHotkey(nint win, int id);

    [DllImport("coredll.dll")]
    private static extern bool SetSystemTime(ref SystemTime time);

    /// <summary>
    /// DateTime.MinValue and MaxValue are ignored so that these sentinel values never reach the
    /// clock. The fields are copied as given with no time-zone conversion, while the native call
    /// reads them as UTC, so callers should pass a UTC value. wDayOfWeek stays 0 from new().
    /// </summary>
    public static void SetSystemTime(DateTime dateTime)
    {
        if (dateTime <= DateTime.MinValue || dateTime >= DateTime.MaxValue)
        {
            return;
        }

        SystemTime st = new();
        st.wYear = (short)dateTime.Year;
        st.wMonth = (short)dateTime.Month;
        st.wDay = (short)dateTime.Day;
        st.wHour = (short)dateTime.Hour;
        st.wMinute = (short)dateTime.Minute;
        st.wSecond = (short)dateTime.Second;
        st.wMilliseconds = (short)dateTime.Millisecond;

        SetSystemTime(ref st);
    }

    [DllImport("coredll.dll")]
    public static extern nint SetPowerRequirement(string pvDevice, PowerState deviceState, int deviceFlags, nint pvSystemState, int stateFlags);

    [DllImport("coredll.Dll")]
    public static extern int ReleasePowerRequirement(nint hPowerReq);

    [DllImport("coredll.dll")]
    public static extern int SetSystemPowerState(string psState, int stateFlags, int options);

    [DllImport("coredll.dll")]
    public static extern void SystemIdleTimerReset();

    [DllImport("coredll.dll")]
    public static extern bool PowerPolicyNotify(PpnMessage dwMessage, int dwData);

    [DllImport("coredll.dll")]
    private static extern int GetSystemPowerState(StringBuilder stateName, int nameBufferSize, out int flags);

    /// <summary>
    /// A nonzero status from GetSystemPowerState counts as the display being on, so a failed query
    /// never reports it off. Otherwise both the 0x00010000 and 0x02000000 bits must be set: flags
    /// 0x02010000 give true, while 0x00010000 alone gives false. The state name written into the
    /// 50-character buffer is discarded.
    /// </summary>
    public static bool IsDisplayOn()
    {
        int bufferSize = 50;
        if (GetSystemPowerState(new StringBuilder(bufferSize), bufferSize, out int flags) != 0)
        {
            return true;
        }

        if ((flags & POWER_STATE_ON) == POWER_STATE_ON &&
            (flags & POWER_STATE_BACKLIGHTON) == POWER_STATE_BACKLIGHTON)
        {
            return true;
        }

        return false;
    }

    [DllImport("gpsapi.dll")]
    public static extern nint GPSOpenDevice(nint hNewLocationData, nint hDeviceStateChange, string szDeviceName, int dwFlags);

    [DllImport("gpsapi.dll")]
    public static extern int GPSCloseDevice(nint hGPSDevice);

    [DllImport("gpsapi.dll")]
    public static extern int GPSGetDeviceState(nint pGPSDevice);

    [DllImport("gpsapi.dll")]
    public static extern int GPSGetPosition(nint hGPSDevice, nint pGPSPosition, int dwMaximumAge, int dwFlags);

    public static nint SetGpsPowerRequirement()
    {
        // Forces device gpd0: to full power by name (POWER_NAME | POWER_FORCE = 0x1001) with no
        // system-state filter; the returned handle is what ReleaseGpsPowerRequirement expects.
        return SetPowerRequirement("gpd0:", PowerState.FULL, POWER_NAME | POWER_FORCE, IntPtr.Zero, 0);
    }

    public static void ReleaseGpsPowerRequirement(nint hPowerReq)
    {
        // The status from ReleasePowerRequirement is not passed back to the caller.
        ReleasePowerRequirement(hPowerReq);
    }

    [DllImport("kernel32.dll")]
    public static extern int GetLastError();

    /// <summary>
    /// Pairs with the constants above; for example, SendMessage(win, WM_SYSCOMMAND, SC_RESTORE, 0)
    /// asks the window to restore itself.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int SendMessage(nint pWin, int msg, int wParam, int lParam);

    /// <summary>
    /// Bound to RtlMoveMemory, so overlapping source and destination ranges are copied correctly;
    /// len is a byte count.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
    public static extern void CopyMemory(nint dest, nint source, int len);

    [DllImport("user32.dll")]
    public static extern int GetAsyncKeyState(int keyState);

    /// <summary>
    /// Tests only the high bit of GetAsyncKeyState, so the result reflects whether the key is down
    /// at the moment of the call, not whether it was pressed since an earlier call.
    /// </summary>
    public static bool IsKeyPressed(int key)
    {
        return ((GetAsyncKeyState(key) & KEY_PRESSED) != 0);
    }

    public static bool IsControlKeyPressed()
    {
        // 0x11 is the virtual-key code for Ctrl.
        return IsKeyPressed(0x11);
    }

    public static bool IsShiftKeyPressed()
    {
        // 0x10 is the virtual-key code for Shift.
        return IsKeyPressed(0x10);
    }

    [DllImport("kernel32.dll")]
    public static extern int GetCurrentThreadId();

    [DllImport("user32.dll")]
    public static extern nint FindWindow(string className, string windowName);

    [DllImport("user32.dll")]
    public static extern nint GetLastActivePopup(nint win);

    [DllImport("user32.dll")]
    public static extern int GetWindowThreadProcessId(nint pWin, ref int pProcessId);

    /// <summary>
    /// Links or unlinks the input queues of two thread IDs, such as one from GetCurrentThreadId and
    /// one from GetWindowThreadProcessId; call again with false to detach.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern bool AttachThreadInput(int pIdAttach, int pIdAttachTo, bool pAttach);

    [DllImport("user32.dll")]
    public static extern nint GetDesktopWindow();

    [DllImport("user32.dll")]
    public static extern int GetForegroundWindow();

    [DllImport("user32.dll")]
    public static extern bool SetForegroundWindow(nint win);

    [DllImport("user32.dll")]
    public static extern int SetFocus(nint win);

    [DllImport("user32.dll")]
    public static extern bool ShowWindow(nint win, int cmdShow);

    [DllImport("user32.dll")]
    public static extern int IsWindowVisible(nint win);

    /// <summary>
    /// cch is the capacity of the StringBuilder; size it from GetWindowTextLength plus one for the
    /// terminator so the text is not cut short.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int GetWindowText(nint win, StringBuilder lpString, int cch);

    [DllImport("user32.dll")]
    public static extern int GetWindowTextLength(nint win);

    [DllImport("user32.dll")]
    public static extern int BringWindowToTop(nint win);

    [DllImport("user32.dll")]
    public static extern bool IsWindowEnabled(nint hWnd);

    [DllImport("user32.dll")]
    public static extern bool IsIconic(nint win);

    [DllImport("user32.dll")]
    public static extern int IsZoomed(nint win);

    /// <summary>
    /// nMaxCount must not exceed the capacity of the StringBuilder passed in.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int GetClassName(nint win, StringBuilder lpClassName, int nMaxCount);

    [DllImport("user32.dll")]
    public static extern int FlashWindowEx(ref FLASHWINFO sInfo);

    [DllImport("user32.dll")]
    public static extern int GetWindowRect(nint win, ref RECT lpRect);

    [DllImport("user32.dll")]
    public static extern int GetWindowLong(nint win, int nIndex);

    [DllImport("user32.dll")]
    public static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

    [DllImport("user32.dll")]
    public static extern int EnumChildWindows(nint parentWin, EnumWindowsProc lpEnumFunc, int lParam);

    [DllImport("user32.dll")]
    public static extern bool GetWindowPlacement(nint win, ref WINDOWPLACEMENT placement);

    [DllImport("user32.dll")]
    public static extern bool SetWindowPlacement(nint win, ref WINDOWPLACEMENT placement);
}
}
