/*
 * NUnit tests for PathServices.Wildcard2Regex, which turns a semicolon-separated list of wildcard
 * patterns into one Regex. Every "*" and "?" becomes a capture group, numbered from left to right
 * across the whole list. Matches are checked by expanding "$n" substitutions with Match.Result.
 * The patterns apply to the last path segment (a "\" in a pattern also binds directory parts), so
 * "c:\a\hello.txt" matches "*" with $1 equal to "hello.txt".
 */
using NUnit.Framework;
using System;
using System.Text.RegularExpressions;

using Calbelia.Diagnostics;

namespace Calbelia.IO
{
	/// <summary>
	///Summary description for Wildcard2RegexTest
	/// </summary>
	[TestFixture]
	public class Wildcard2RegexTest: PathServices
	{
		[TestFixtureSetUp()]
		public void TestFixtureSetUp()
		{
			// Disable error feedback
			Log.Log.ErrorFeedback	= false;
		}

		/// <summary>
		/// Short form: expects the first group to capture the whole input.
		/// </summary>
		private void Match(Regex re, string path)
		{
			Match(re, path, null, null);
		}

		private void Match(Regex re, string path, string reGroups)
		{
			Match(re, path, reGroups, null);
		}

		/// <summary>
		/// By default the substitution is "$1" and the expected text is the input itself. For
		/// example, Match(re, "hello") asserts that the pattern captured "hello" in group 1.
		/// </summary>
		private void Match(Regex re, string path, string reGroupsExpression, string expectedGroups)
		{
			if(reGroupsExpression == null)
			{
				reGroupsExpression = "$1";
			}
			if(expectedGroups == null)
			{
				expectedGroups = path;
			}

			Match match = re.Match(path);
			Assert.IsTrue(match.Success, "should match " + path);
			Assert.AreEqual(expectedGroups, match.Result(reGroupsExpression));
		}
		
		/// <summary>
		/// Fails if the regex finds a match anywhere in the path.
		/// </summary>
		private void DontMatch(Regex re, string path)
		{
		    Match match = re.Match(path);
		    Assert.IsFalse(match.Success, "should not match " + path);
		}

		/// <summary>
		/// Hides the inherited method so that every test also prints the generated expression,
		/// which helps when a match fails.
		/// </summary>
		private static Regex Wildcard2Regex(string wildcardList)
		{
		    Regex re = PathServices.Wildcard2Regex(wildcardList);
		    Console.WriteLine("{0} -> {1}", wildcardList, re.ToString());
		    return re;
		}

		[Test]
        public void Star()
		{
            Regex re = Wildcard2Regex(@"*");
		    Match(re, "");
		    Match(re, "hello");
		    Match(re, "hello.");
		    Match(re, "hello.txt");
		    Match(re, "hello.bye.txt");
		    Match(re, @"c:\a\hello.txt", "$1", "hello.txt");
		    Match(re, @"c:\a\hello.bye.txt", "$1", "hello.bye.txt");
		}

		[Test]
        public void StarDot()
		{
            // "*." matches only names with no extension; a trailing dot is allowed but left out of
            // the capture, and any dot inside the name makes the match fail.
            Regex re = Wildcard2Regex(@"*.");
            Match(re, "");
		    Match(re, "hello");
		    Match(re, "hello.", "$1", "hello");
            Match(re, @"c:\a\hello", "$1", "hello");
            Match(re, @"c:\a\hello.", "$1", "hello");
		    DontMatch(re, "hello.txt");
		    DontMatch(re, "hello.bye.");
		    DontMatch(re, "hello.bye.txt");
		}

		[Test]
        public void StarDotStar()
		{
            // The star before the last dot takes everything up to that dot, and the second star
            // takes the extension; both may be empty and the dot may be missing. Example:
            // "hello.bye.txt" gives "hello.bye" and "txt".
            Regex re = Wildcard2Regex(@"*.*");
            Match(re, "", "$1;$2", ";");
            Match(re, ".", "$1;$2", ";");
            Match(re, ".txt", "$1;$2", ";txt");
            Match(re, "hello", "$1;$2", "hello;");
            Match(re, "hello.", "$1;$2", "hello;");
            Match(re, "hello.txt", "$1;$2", "hello;txt");
            Match(re, "hello.bye.txt", "$1;$2", "hello.bye;txt");
            Match(re, @"c:\a\hello.txt", "$1;$2", "hello;txt");
            Match(re, @"c:\a\hello.bye.txt", "$1;$2", "hello.bye;txt");
		}

		[Test]
        public void MixDotMix()
		{
            // The literals h and t must be at the very start and end of the name and are kept out
            // of the groups, so "chello.txt" and "hello.txy" fail.
            Regex re = Wildcard2Regex(@"h*.*t");
            Match(re, "hello.txt", "$1;$2", "ello;tx");
            Match(re, "hello.bye.txt", "$1;$2", "ello.bye;tx");
            Match(re, @"c:\a\hello.txt", "$1;$2", "ello;tx");
            Match(re, @"c:\a\hello.bye.txt", "$1;$2", "ello.bye;tx");
            DontMatch(re, "chello.txt");
            DontMatch(re, "hello.txy");
		}

		[Test]
        public void DirStar()
		{
            // The first group captures the directory part without its trailing backslash, and it
            // is empty when the input has no backslash.
            Regex re = Wildcard2Regex(@"*\*");
            Match(re, "", "$1;$2", ";");
            Match(re, "hello", "$1;$2", ";hello");
            Match(re, "hello.", "$1;$2", ";hello.");
            Match(re, "hello.txt", "$1;$2", ";hello.txt");
            Match(re, "hello.bye.txt", "$1;$2", ";hello.bye.txt");
            Match(re, @"\", "$1;$2", ";");
            Match(re, @"c:\a\", "$1;$2", @"c:\a;");
            Match(re, @"c:\a\hello", "$1;$2", @"c:\a;hello");
            Match(re, @"c:\a\hello.", "$1;$2", @"c:\a;hello.");
            Match(re, @"c:\a\hello.txt", "$1;$2", @"c:\a;hello.txt");
            Match(re, @"c:\a\hello.bye.txt", "$1;$2", @"c:\a;hello.bye.txt");
		}

		[Test]
        public void DirStarDot()
		{
            // Here the directory part is captured as well, while the name must still have no
            // extension.
            Regex re = Wildcard2Regex(@"*\*.");
            Match(re, "hello", "$1;$2", ";hello");
            Match(re, "hello.", "$1;$2", ";hello");
            Match(re, @".\hello.", "$1;$2", ".;hello");
            Match(re, @"c:\a\hello.", "$1;$2", @"c:\a;hello");
            DontMatch(re, "hello.txt");
            DontMatch(re, "hello.bye.");
            DontMatch(re, "hello.bye.txt");
		}

		[Test]
        public void DirStarDotStar()
		{
            // Three groups: directory, name before the last dot, and extension. Any of them may be
            // empty, as "\." shows.
            Regex re = Wildcard2Regex(@"*\*.*");
            Match(re, "", "$1;$2;$3", ";;");
            Match(re, @"\", "$1;$2;$3", ";;");
            Match(re, ".", "$1;$2;$3", ";;");
            Match(re, @"\.", "$1;$2;$3", ";;");
            Match(re, ".txt", "$1;$2;$3", ";;txt");
            Match(re, "hello", "$1;$2;$3", ";hello;");
            Match(re, "hello.", "$1;$2;$3", ";hello;");
            Match(re, "hello.txt", "$1;$2;$3", ";hello;txt");
            Match(re, "hello.bye.txt", "$1;$2;$3", ";hello.bye;txt");
            Match(re, @"c:\a\.txt", "$1;$2;$3", @"c:\a;;txt");
            Match(re, @"c:\a\hello.", "$1;$2;$3", @"c:\a;hello;");
            Match(re, @"c:\a\hello.txt", "$1;$2;$3", @"c:\a;hello;txt");
            Match(re, @"c:\a\hello.bye.txt", "$1;$2;$3", @"c:\a;hello.bye;txt");
		}

		[Test]
        public void DirMixDotMix()
		{
            // A star between two literal directories can span several levels ("1\2") or none at
            // all. An extra folder after b fails, because the last segment must be the name.
            Regex re = Wildcard2Regex(@"a\*\b\h*.*t");
            Match(re, @"c:\a\b\hello.txt", "$1;$2;$3", @";ello;tx");
            Match(re, @"c:\a\1\2\b\hello.txt", "$1;$2;$3", @"1\2;ello;tx");
            DontMatch(re, @"c:\a\1\2\b\c\hello.txt");
		}


		[Test]
        public void QuestionMark()
		{
            // "?" stands for exactly one character, so an empty name fails and so does a
            // two-character name.
            Regex re = Wildcard2Regex("?");
            Match(re, "x");
            Match(re, @"c:\a\x", "$1", "x");
            DontMatch(re, "");
            DontMatch(re, @"c:\a\xx");
            DontMatch(re, "xx");
		}

		[Test]
        public void QuestionMarkStar()
		{
            // "?" takes the first character and "*" takes the rest, each in its own group.
            Regex re = Wildcard2Regex("?*");
            Match(re, "x", "$1;$2", "x;");
            Match(re, "ax", "$1;$2", "a;x");
            Match(re, "aax", "$1;$2", "a;ax");
            Match(re, @"c:\a\aax", "$1;$2", "a;ax");
            DontMatch(re, "");
		}

		[Test]
        public void StarQuestionMark()
		{
            // "*" is greedy and "?" takes only the last character, so "aax" splits into "aa" and
            // "x".
            Regex re = Wildcard2Regex("*?");
            Match(re, "x", "$1;$2", ";x");
            Match(re, "ax", "$1;$2", "a;x");
            Match(re, "aax", "$1;$2", "aa;x");
            Match(re, @"c:\a\aax", "$1;$2", "aa;x");
            DontMatch(re, "");
		}

		[Test]
        public void List()
		{
            // Group numbers continue across list entries: in "*.dll;*.exe" the second star is $2,
            // and with two wildcards per entry the second entry uses $3 and $4.
            Regex re = Wildcard2Regex("*.dll;*.exe");
            Match(re, "x.dll", "$1", "x");
            Match(re, "y.exe", "$2", "y");
            re = Wildcard2Regex("*.dl?;*.ex?");
            Match(re, "x.dll", "$1;$2", "x;l");
            Match(re, "y.exe", "$3;$4", "y;e");
		}
	}
}
