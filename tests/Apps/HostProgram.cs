using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

namespace Calbelia.StreamPoint.Tests.Apps
{
	/// <summary>
	/// The program file of an outside music program (iTunes, Windows Media Player, Musicmatch):
	/// a .NET program of the given product version that only waits, so that the applications find
	/// it installed, read its version and see its process run while the stand-ins do its work.
	/// </summary>
	internal static class HostProgram
	{
		public static string Write(string folder, string fileName, string version)
		{
			Directory.CreateDirectory(folder);
			string name = Path.GetFileNameWithoutExtension(fileName);
			AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, folder);
			assembly.DefineVersionInfoResource(name, version, "", "", "");
			TypeBuilder program = assembly.DefineDynamicModule(name, fileName).DefineType("Program");
			MethodBuilder main = program.DefineMethod("Main", MethodAttributes.Static | MethodAttributes.Public, typeof(void), Type.EmptyTypes);
			ILGenerator il = main.GetILGenerator();
			il.Emit(OpCodes.Ldc_I4, Timeout.Infinite);
			il.Emit(OpCodes.Call, typeof(Thread).GetMethod("Sleep", new Type[] { typeof(int) }));
			il.Emit(OpCodes.Ret);
			program.CreateType();
			assembly.SetEntryPoint(main);
			assembly.Save(fileName);
			return Path.Combine(folder, fileName);
		}
	}
}
