using System;
using Calbelia.StreamPoint.Runtime;


namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
	/// <summary>
	/// A finder specialized in finding modal dialogs inside the iTunes App. 
	/// It may be a login dialog or a software change advisement. 
	/// </summary>
	/// <example>
	///  WindowFinder.Statue finder = new iTunesLoginWindowFinder();
	///
	///  if(finder.Find() == Statue.Found)
	///    System.Console.WriteLine("Login Dialog found; returning login failure");
	/// </example>
	public class iTunesLoginWindowFinder : WindowFinder
	{
        /// <summary>
        /// Matches windows of the "iTunesCustomModalDialog" class whose caption matches the
        /// localized login regex.
        /// </summary>
        public iTunesLoginWindowFinder() : base("iTunesCustomModalDialog", Resources.iTunesLoginWindowCaptionRegex)
		{
		}
	}
}
