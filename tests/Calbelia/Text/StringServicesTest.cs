/*
 * Checks how StringServices splits a string into a head and a tail around dots or around a set of
 * characters. Each case also covers input with no separator, where the head is the whole string
 * and the tail is empty.
 */
using Calbelia.Diagnostics.Log;

using NUnit.Framework;

namespace Calbelia.Text
{
	[TestFixture] 
	public class StringServicesTest
	{
		[SetUp] 
		public void SetUp() { Log.ErrorFeedback=false;}

        [Test]
        public void SplitLastDot()
        {
            string head;
            string tail;

            // Only the last dot separates, and it belongs to neither part: "x.y.z" gives "x.y" and
            // "z".
            StringServices.SplitLastDot("x.y.z", out head, out tail);
            Assert.AreEqual("x.y", head);
            Assert.AreEqual("z", tail);

            StringServices.SplitLastDot("xyz", out head, out tail);
            Assert.AreEqual("xyz", head);
            Assert.AreEqual(string.Empty, tail);
        }
        
        [Test]
        public void SplitLastDotGetHead()
        {
            string head;

            head = StringServices.SplitLastDotGetHead("x.y.z");
            Assert.AreEqual("x.y", head);

            head = StringServices.SplitLastDotGetHead("xyz");
            Assert.AreEqual("xyz", head);
        }

        [Test]
        public void SplitLastDotGetTail()
        {
            string tail;

            tail = StringServices.SplitLastDotGetTail("x.y.z");
            Assert.AreEqual("z", tail);
            
            tail = StringServices.SplitLastDotGetTail("xyz");
            Assert.AreEqual(string.Empty, tail);
        }

        [Test]
        public void SplitStartOfLastDotGroup()
        {
            string head;
            string tail;

            // In "x.y..ctor" the last run of dots is at positions 3 and 4. The split drops the dot
            // at 3 and leaves the one at 4 in the tail, giving "x.y" and ".ctor".
            StringServices.SplitStartOfLastDotGroup("x.y..ctor", out head, out tail);
            Assert.AreEqual("x.y", head);
            Assert.AreEqual(".ctor", tail);
            
            StringServices.SplitStartOfLastDotGroup("xyz", out head, out tail);
            Assert.AreEqual("xyz", head);
            Assert.AreEqual(string.Empty, tail);
        }

        [Test]
        public void SplitStartOfLastCharGroup()
        {
            string head;
            string tail;

            // The characters y, '.' and c form the run ".y..c" at positions 1 to 5, before "tor".
            // Its first character, at position 1, is dropped, leaving head "x" and tail "y..ctor".
            StringServices.SplitStartOfLastCharGroup("x.y..ctor", new char [] { 'y', '.', 'c'}, out head, out tail);
            Assert.AreEqual("x", head);
            Assert.AreEqual("y..ctor", tail);
            
            // No character from the set occurs, so nothing is split off.
            StringServices.SplitStartOfLastCharGroup("xyz", new char [] { 'a', 'b'}, out head, out tail);
            Assert.AreEqual("xyz", head);
            Assert.AreEqual(string.Empty, tail);
        }

	}
}
