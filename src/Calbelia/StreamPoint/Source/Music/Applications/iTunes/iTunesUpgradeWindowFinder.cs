using System;
using Calbelia.StreamPoint.Runtime;


namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
	/// <summary>
	/// A finder specialized in finding modal dialogs inside the iTunes App. 
	/// It is a dialog asking the user to upgrade the software. 
	/// </summary>
	/// <example>
	///  WindowFinder.Statue finder = new iTunesUpgradeWindowFinder();
	///
	///  if(finder.Find() == Statue.Found)
	///    System.Console.WriteLine("Upgrade Dialog found; returning version failure");
	/// </example>
	public class iTunesUpgradeWindowFinder : WindowFinder
	{
		/// <summary>
		/// Uses the same dialog class as the login finder. Only the localized caption regex tells
		/// the upgrade dialog apart.
		/// </summary>
		public iTunesUpgradeWindowFinder() : base("iTunesCustomModalDialog", Resources.iTunesUpgradeWindowCaptionRegex)
		{
		}
	}
}
