#!/bin/bash
# Registers the music programs as their setups do. The stand-ins iTunes.exe, wmplayer.exe and mmjb.exe
# (bin/MusicPrograms/, MusicProgram.cs): each program's place where the music applications read it,
# written through Mono's own registry in the registry of the user who runs this (under Mono a file
# tree: HKEY_CLASSES_ROOT and HKEY_LOCAL_MACHINE under /etc/mono/registry, or $MONO_REGISTRY_PATH).
# Streampoint.WMPServer.exe (bin/), the Windows Media Player server: through its installer.
set -e
cd "$(dirname "$0")/../../bin"
csharp -e '
string programs = System.Environment.CurrentDirectory + "/MusicPrograms/";
Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"applications\iTunes.exe\shell\open\command").SetValue("", "\"" + programs + "iTunes.exe\" \"%1\"");
Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"applications\wmplayer.exe\shell\open\command").SetValue("", programs + "wmplayer.exe /Open \"%L\"");
Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MusicMatch\Musicmatch Jukebox\4.0\MainApp").SetValue("AppPath", programs);'
mono /usr/lib/mono/4.5/installutil.exe Streampoint.WMPServer.exe
