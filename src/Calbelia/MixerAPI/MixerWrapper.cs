/*
 * Wraps device lookup, volume and mute control, and the per-user default playback and recording
 * choices stored under the Sound Mapper registry key. Most methods turn a device name into an
 * index by scanning every device and comparing lowercased names, then pass that index to
 * GetControlValue or SetControlValue with fixed constants. The default-device readers fall back to
 * the preferred device when the registry value is absent or unknown. SetDefaultUserWave and
 * SetDefaultUserWaveWithControlPanel are the two ways of pushing a new default, the second by
 * opening the sound control panel under a dialog hook.
 */
using System;
using System.Threading;
using Microsoft.Win32;

using Calbelia.Core;
using Calbelia.OS;
using Calbelia.Win32;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;

namespace Calbelia.MixerAPI { 
// Note:MixerWrapper.cs is an annoying part of the setup laying down sound
//      and plays a vital part in getting our headset audio device setup as
//      the default audio device in the system


public partial class MixerWrapper
    {

    /// <summary>
    /// Shared by all static methods of this class; the retry loop in GetAllMixerDevices logs each
    /// failed attempt here.
    /// </summary>
    static Log m_pLog = new Log();


    /// <summary>
    /// Returns one name per mixer index, so position i in the array is the id that GetMixerId would
    /// return for that name.
    /// </summary>
    public static string[] GetAllMixerDevices()
	{
        // Retries the whole enumeration, with i advanced only in the catch block, so a successful
        // pass returns at once and a failing pass waits 100 ms before trying again.
        for (int i = 0; i < 3; )
        {
            try
            {
                // The array is sized from the count read at the start of this pass; each retry
                // re-reads the count.
                uint nMixerDevs = Module.mixerGetNumDevs();
                string[] mixers = new string[(int)nMixerDevs];
                uint nMixerCounter = 0;
                for (; nMixerCounter < nMixerDevs; ++nMixerCounter)
                {
                    mixers[nMixerCounter] = GetMixerName((int)nMixerCounter);
                }
                return mixers;
            }
            catch (Exception e)
            {
                // Logging a warning rather than rethrowing lets a failure while enumerating be
                // treated as transient.
                m_pLog.Warning(e);
                ++i;
                Assert.IsTrue(i < 3);
                Thread.Sleep(100);
            }
        }
		return null;
	}

	public static int GetMixerVolume( string mixer )
	{
		uint nMixerDevs = Module.mixerGetNumDevs();
		uint nMixerCounter = 0;
		for( nMixerCounter = 0; nMixerCounter < nMixerDevs; ++nMixerCounter )
		{
			// Lowercasing both sides makes the match case-insensitive, so "Headset" finds a device
			// reported as "HEADSET"; the first match wins and the loop breaks with the counter
			// holding its index.
			if( 0 == String.Compare( GetMixerName( (int)nMixerCounter ).ToLower(), mixer.ToLower() ) ) break;
		}
		// Reaching the end without a break leaves the counter equal to the device count, which is
		// how a missing name is detected.
		if( nMixerCounter >= nMixerDevs )
		{
			throw new Exception( String.Format( "Mixer doesn't exist :{0}", mixer ) );
		}

		// The volume accessors pass one control constant and the mute accessors another; the mixer
		// versions pass 0 and 4 as the middle arguments.
		return GetControlValue( (int)nMixerCounter, 0, 4, 0x50030001 );
	}

	public static void SetMixerVolume( string mixer, int newVolume )
	{
		uint nMixerDevs = Module.mixerGetNumDevs();
		uint nMixerCounter = 0;
		for( ; nMixerCounter < nMixerDevs; ++nMixerCounter )
		{
			if( 0 == String.Compare( GetMixerName( (int)nMixerCounter ).ToLower(), mixer.ToLower() ) ) break;
		}
		if( nMixerCounter >= nMixerDevs )
		{
			throw new Exception( String.Format( "Mixer doesn't exist :{0}", mixer ) );
		}

		SetControlValue( (int)nMixerCounter, 0, 4, 0x50030001, newVolume );
	}

	public static Boolean GetMixerMute( string mixer )
	{
		uint nMixerDevs = Module.mixerGetNumDevs();
		uint nMixerCounter = 0;
		for( nMixerCounter = 0; nMixerCounter < nMixerDevs; ++nMixerCounter )
		{
			if( 0 == String.Compare( GetMixerName( (int)nMixerCounter ).ToLower(), mixer.ToLower() ) ) break;
		}
		if( nMixerCounter >= nMixerDevs )
		{
			throw new Exception( String.Format( "Mixer doesn't exist :{0}", mixer ) );
		}

		// Any nonzero control value reads as muted.
		return Convert.ToBoolean( GetControlValue( (int)nMixerCounter, 0, 4, 0x20010002 ) );
	}

	public static void SetMixerMute( string mixer, Boolean activate )
	{
		uint nMixerDevs = Module.mixerGetNumDevs();
		uint nMixerCounter = 0;
		for( ; nMixerCounter < nMixerDevs; ++nMixerCounter )
		{
			if( 0 == String.Compare( GetMixerName( (int)nMixerCounter ).ToLower(), mixer.ToLower() ) ) break;
		}
		if( nMixerCounter >= nMixerDevs )
		{
			throw new Exception( String.Format( "Mixer doesn't exist :{0}", mixer ) );
		}

		// true is written as 1 and false as 0.
		SetControlValue( (int)nMixerCounter, 0, 4, 0x20010002, Convert.ToInt32( activate ) );
	}

	/// <summary>
	/// Same lookup as the mixer accessors, but the index comes from the wave-out device list and
	/// count, so it is a wave-out id rather than a mixer id.
	/// </summary>
	public static int GetWaveOutVolume( string waveOut )
	{
		uint nWaveOutDevs = Module.waveOutGetNumDevs();
		uint nWaveOutCounter = 0;
		for( ; nWaveOutCounter < nWaveOutDevs; ++nWaveOutCounter )
		{
			if( 0 == String.Compare( GetWaveOutName( (int)nWaveOutCounter ).ToLower(), waveOut.ToLower() ) ) break;
		}
		if( nWaveOutCounter >= nWaveOutDevs )
		{
			throw new Exception( String.Format( "Waveout doesn't exist: {0}", waveOut ) );
		}

		// The wave-out variants pass different middle arguments to the same control accessors,
		// together with the wave-out index.
		return GetControlValue( (int)nWaveOutCounter, 0x10000000, 0x1008, 0x50030001 );
	}

	public static void SetWaveOutVolume( string waveOut, int newVolume )
	{
		uint nWaveOutDevs = Module.waveOutGetNumDevs();
		uint nWaveOutCounter = 0;
		for( ; nWaveOutCounter < nWaveOutDevs; ++nWaveOutCounter )
		{
			if( 0 == String.Compare( GetWaveOutName( (int)nWaveOutCounter ).ToLower(), waveOut.ToLower() ) ) break;
		}
		if( nWaveOutCounter >= nWaveOutDevs )
		{
			throw new Exception( String.Format( "Waveout doesn't exist: {0}", waveOut ) );
		}

		SetControlValue( (int)nWaveOutCounter, 0x10000000, 0x1008, 0x50030001, newVolume );
	}

	public static Boolean GetWaveOutMute( string waveOut )
	{
		uint nWaveOutDevs = Module.waveOutGetNumDevs();
		uint nWaveOutCounter = 0;
		for( ; nWaveOutCounter < nWaveOutDevs; ++nWaveOutCounter )
		{
			if( 0 == String.Compare( GetWaveOutName( (int)nWaveOutCounter ).ToLower(), waveOut.ToLower() ) ) break;
		}
		if( nWaveOutCounter >= nWaveOutDevs )
		{
			throw new Exception( String.Format( "waveOut doesn't exist :{0}", waveOut ) );
		}

		return Convert.ToBoolean( GetControlValue( (int)nWaveOutCounter, 0x10000000, 0x1008, 0x20010002 ) );
	}

	public static void SetWaveOutMute( string waveOut, Boolean activate )
	{
		uint nWaveOutDevs = Module.waveOutGetNumDevs();
		uint nWaveOutCounter = 0;
		for( ; nWaveOutCounter < nWaveOutDevs; ++nWaveOutCounter )
		{
			if( 0 == String.Compare( GetWaveOutName( (int)nWaveOutCounter ).ToLower(), waveOut.ToLower() ) ) break;
		}
		if( nWaveOutCounter >= nWaveOutDevs )
		{
			throw new Exception( String.Format( "waveOut doesn't exist :{0}", waveOut ) );
		}

		SetControlValue( (int)nWaveOutCounter, 0x10000000, 0x1008, 0x20010002, Convert.ToInt32( activate ) );
	}

	/// <summary>
	/// Opens the sound control panel applet while a dialog-creation hook is active, so that
	/// mixModifier can act on the panel's dialog for the given mixer name.
	/// </summary>
	public static void SetDefaultUserWaveWithControlPanel( string mixer )
	{
        MixerModifierInDelegate mixModifier = new MixerModifierInDelegate(mixer);

		// The hook is filtered to dialogs, and each created window is handed to
		// mixModifier.OnControlPanelCreated.
		LocalCbtHook cbt = new LocalCbtHook();
		cbt.IncludeFilters.Add( LocalCbtHook.DialogFilter );
		cbt.WindowCreated += new LocalCbtHook.WindowCreatedEventHandler( mixModifier.OnControlPanelCreated );

        // Windows 2000 gets the page argument ",,1" and other systems ",,2"; both calls use the
        // desktop window as parent.
        if (Calbelia.Core.Environment.Win2K)
        {
            IntPtr hWnd = UnsafeNativeMethods.GetDesktopWindow();
            Shell.Control_RunDLL(hWnd, IntPtr.Zero,"mmsys.cpl,,1", 1);
        }
        else
        {
			IntPtr hWnd = UnsafeNativeMethods.GetDesktopWindow();
			Shell.Control_RunDLL(hWnd, IntPtr.Zero,"mmsys.cpl,,2", 1);
        }

		// Sets the shared found flag to 1 after Control_RunDLL returns.
		mixModifier.Completed();
	}

    /// <summary>
    /// Chooses a playback device not in excludes, with the fallback order of
    /// GetDefaultWaveOutButNot, and writes it as the user default.
    /// </summary>
    public static void ResetDefaultUserWaveButExclude( string[] excludes )
    {
        SetDefaultUserWave( GetDefaultWaveOutButNot( excludes ) );
    }

    /// <summary>
    /// Push default device this way: http://support.microsoft.com/kb/q183473/
    /// and this: http://support.microsoft.com/default.aspx?scid=kb;en-us;189849
    /// </summary>
    public static void SetDefaultUserWave( string mixer )
    {
        // The key comes back open for writing with the preferred-device count and PreferredOnly
        // already written; it is closed at the end of this method.
        RegistryKey pSoundMapper = PrepareCurrentUserSoundMapper();

        // Record is only filled in when absent, so an existing recording choice is kept while the
        // playback choice is replaced.
        if ( pSoundMapper.GetValue("Record") == null )
        {
            pSoundMapper.SetValue( "Record" , GetWaveInName( GetPreferedWaveInId() ) );
        }

        pSoundMapper.SetValue("Playback" , mixer );

        pSoundMapper.Close();
    }

    /// <summary>
    /// Reads Playback from the Sound Mapper key, falling back to the preferred wave-out name when
    /// the key or value is missing or the stored name matches no mixer name.
    /// </summary>
    public static string GetDefaultUserWaveOut()
    {
        string outString = null;
        RegistryKey pSoundMapper = Registry.CurrentUser.OpenSubKey( "Software\\Microsoft\\Multimedia\\Sound Mapper", true );
        if ( pSoundMapper != null )
        {
            // A missing value yields "NONE"; a value that is not a string yields null, which never
            // equals a mixer name and so also falls back.
            outString = pSoundMapper.GetValue( "Playback" , "NONE" ) as string;
        }
        bool  bfindMatch = false;
        if ( ( outString != "NONE" ) && ( pSoundMapper != null ) )
        {
            // Need to look thru the list of all waveouts to see
            // if any match...
            string[] strList = GetAllMixerDevices();
            for( int i = 0 ; i < strList.Length ; i++ )
            {
                // Uses an exact, case-sensitive comparison, unlike the lowercased lookups above.
                bfindMatch |= ( strList[ i ].CompareTo( outString ) == 0 );
            }
            if ( !bfindMatch )
            {
                // Ooops!  outString is bogus go with preferred Output Device
                outString = GetWaveOutName( GetPreferedWaveOutId() );
            } 
        }
        else
        {
            // Ooops!  outString is bogus go with preferred Output Device
            outString = GetWaveOutName( GetPreferedWaveOutId() );
        }

        return outString;
    }

    /// <summary>
    /// Same pattern for Record, but the stored name is returned without checking it against the
    /// device list.
    /// </summary>
    public static string GetDefaultUserWaveIn()
    {
        string outString = null;
        RegistryKey pSoundMapper = Registry.CurrentUser.OpenSubKey( "Software\\Microsoft\\Multimedia\\Sound Mapper", true );
        if ( pSoundMapper != null )
        {
            outString = pSoundMapper.GetValue( "Record" , "NONE" ) as string;
        }

        if ( ( outString == "NONE" ) || ( pSoundMapper == null ) )
        {
            // Ooops!  outString is bogus go with preferred Input Device
            outString = GetWaveInName( GetPreferedWaveInId() );
        }

        return outString;
    }

    /// <summary>
    /// Fallback order: the user default, then the preferred device, then the first wave-out not in
    /// excludes. For excludes ["A"], default "A" and preferred "B", the first loop breaks and the
    /// second returns "B".
    /// </summary>
    public static string GetDefaultWaveOutButNot( string[] excludes )
    {
        // A null or empty exclude list skips all filtering and returns the user default.
        if ( ( excludes != null ) && ( excludes.Length > 0 ) )
        {
            string outString = GetDefaultUserWaveOut();
            // User Default Audio Device match any excludes?
            for ( int i = 0 ; i < excludes.Length ; i++ )
            {
                if ( ( outString.CompareTo( excludes[ i ] ) == 0 ) )
                {
                    break;
                }
          
                // The return only fires after the last exclude has been compared without a break,
                // meaning the candidate matched none of them.
                if ( ( i + 1 ) == excludes.Length )
                {
                    return outString;
                }
			}
                
           
            // The User Default Audio Device does match an exclude, so now
            // looking for the Preferred Audio device to see if that matches
            // an exclude...
            outString = GetWaveOutName( GetPreferedWaveOutId() );
            for ( int i = 0 ; i < excludes.Length ; i++ )
            {
                if ( ( outString.CompareTo( excludes[ i ] ) == 0 ) )
                {
                    break;
                }

                if ( ( i + 1 ) == excludes.Length )
                {
                    return outString;
                }

            }

            // The User Default Audio Device and the Preferred Audio Device match
            // and exclude, so now search the rest of the devices to find first 
            // one that doesn't match an exclude...
			// Need to look thru the list of all waveouts to see
            // if any match...
            string[] strList = GetAllWaveOutDevices();
            // If every wave-out name is excluded, the loop ends with outString holding the last
            // name; with no devices it stays null.
            outString = null;
            int j;
            for( j = 0; j < strList.Length; ++j )
            {
				outString = strList[j];
                for ( int i = 0 ; i < excludes.Length ; i++ )
                {
                    if ( ( outString.CompareTo( excludes[ i ] ) == 0 ) )
                    {
                        break;
                    }

                    if ( ( i + 1 ) == excludes.Length )
                    {
                        return outString;
                    }

                }
            }

            return outString;
		}

		// Reached only when excludes is null or empty.
		return GetDefaultUserWaveOut();
    }

	/// <summary>
	/// Tries the user default recording device, then the preferred one, then the first listed
	/// wave-in whose name differs from exclude.
	/// </summary>
	public static string GetDefaultWaveInButNot( string exclude )
	{
		// GetDefaultUserWaveIn and the preferred-name lookup run twice, once to compare and again
		// to return, so the registry is read a second time.
		if ( GetDefaultUserWaveIn().CompareTo(exclude) != 0 )
			return GetDefaultUserWaveIn();
		else if ( GetWaveInName(GetPreferedWaveInId()).CompareTo(exclude) != 0 )
			return GetWaveInName(GetPreferedWaveInId());

		// Stays null when there are no wave-in devices; if every name equals exclude, the last one
		// is returned.
		string deviceName = null;
        string[] strList = GetAllWaveInDevices();
        for( int i = 0 ; i < strList.Length ; i++ )
        {
            deviceName = strList[ i ];
			if (deviceName.CompareTo(exclude) != 0)
				break;
        }

		return deviceName;
	}

    /// <summary>
    /// Returns the index that the accessors above find internally, throwing when no mixer name
    /// matches case-insensitively.
    /// </summary>
    public static int GetMixerId( string mixer )
	{
		uint nMixerDevs = Module.mixerGetNumDevs();
		uint nMixerCounter = 0;
		for( ; nMixerCounter < nMixerDevs; ++nMixerCounter )
		{
			if( 0 == String.Compare( GetMixerName( (int)nMixerCounter ).ToLower(), mixer.ToLower() ) ) break;
		}
		if( nMixerCounter >= nMixerDevs )
		{
			throw new Exception( String.Format( "Mixer doesn't exist :{0}", mixer ) );
		}

		return (int)nMixerCounter;
	}

	/// <summary>
	/// Wave-out counterpart of GetMixerId, matching against wave-out names and counts.
	/// </summary>
	public static int GetWaveOutId( string mixer )
	{
		uint nMixerDevs = Module.waveOutGetNumDevs();
		uint nMixerCounter = 0;
		for( ; nMixerCounter < nMixerDevs; ++nMixerCounter )
		{
			if( 0 == String.Compare( GetWaveOutName( (int)nMixerCounter ).ToLower(), mixer.ToLower() ) ) break;
		}
		if( nMixerCounter >= nMixerDevs )
		{
			throw new Exception( String.Format( "WaveOut doesn't exist :{0}", mixer ) );
		}

		return (int)nMixerCounter;
	}

    /// <summary>
    /// Opens or creates the Sound Mapper key for writing and prepares it; the caller owns the
    /// returned key and must close it.
    /// </summary>
    private static RegistryKey PrepareCurrentUserSoundMapper()
    {
        RegistryKey pSoundMapper = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Multimedia\\Sound Mapper", true);

        if ( pSoundMapper == null )
        {
            // CreateSubKey is only needed when the key has never existed for this user.
            pSoundMapper = Registry.CurrentUser.CreateSubKey( "Software\\Microsoft\\Multimedia\\Sound Mapper" );
        }

        Assert.IsNotNull( pSoundMapper , "currentUserSoundMapper can't be created." );

        //if for any reason there are open devices we need to clear this key otherwise windows sound property panel gets confused.
        pSoundMapper.SetValue( "SetupPreferredAudioDevicesCount" , SetupPreferredAudioDevicesCount() );

        // PreferredOnly is written as 0 only when absent, so an existing setting survives.
        if (pSoundMapper.GetValue("PreferredOnly") == null)
        {
            pSoundMapper.SetValue("PreferredOnly", 0);
        }

        return pSoundMapper;
    }

    private partial class MixerModifierInDelegate
    {
        /// <summary>
        /// Resetting m_windowCount and m_windowFound here affects every instance, since both fields
        /// are static.
        /// </summary>
        public MixerModifierInDelegate( string mixer )
        {
			m_windowCount = 0;
            m_mixer = mixer;
            m_windowFound = 0;
        }

        /// <summary>
        /// Interlocked.Exchange makes the write atomic and visible to the hook callback thread.
        /// </summary>
        public void Completed()
        {
            Interlocked.Exchange( ref m_windowFound , 1 );
        }

        /// <summary>
        /// Static, so one flag is shared by all instances rather than held per control-panel
        /// session.
        /// </summary>
        static int m_windowFound;
        string m_mixer;
		NativeWindowHandle m_window;
		/// <summary>
		/// Static like m_windowFound and reset to 0 by each new instance.
		/// </summary>
		static int m_windowCount;

        static Log m_pLog = new Log();
    }
        
}

}
