/*
 * Pins down the behaviour of the three-valued Bool type, whose constants are True, False and
 * Bottom. The tests cover its text forms, its conversions to and from bool and string, equality,
 * negation, the short-circuit operators and &=. In the && and || tables Bottom acts as a neutral
 * value, so combining it with True or False yields the other operand, and only Bottom with Bottom
 * stays Bottom. Equality compares the three values exactly, so Bottom equals Bottom and nothing
 * else.
 */
using NUnit.Framework;

namespace Calbelia.Logic
{
	[TestFixture]
	public class BoolTest
	{
		[Test]
		public void StringRepresentationOfConstants()
		{
			// ToString prefixes the type name, unlike the string conversion tested further down,
			// which gives the bare name.
			Assert.AreEqual("Bool.True", Bool.True.ToString());
			Assert.AreEqual("Bool.False", Bool.False.ToString());
			Assert.AreEqual("Bool.Bottom", Bool.Bottom.ToString());
		}
	
		[Test]
		public void ImplicitConversionsOf_bool()
		{
			Bool b = (Bool)true;
			Assert.AreEqual("Bool.True", b.ToString());
			
			b = (Bool)false;
			Assert.AreEqual("Bool.False", b.ToString());
		}
		
		[Test]
		public void OverloadingOf_true_and_false()
		{
			Bool b = Bool.True;
			
			// if (b) compiles to a call of Bool's operator true, and !b below to its operator !,
			// so these branches test those operators rather than a conversion to bool.
			if (b)
			{
				Assert.IsTrue(true);
			}
			else
			{
				Assert.Fail();
			}
			
			b = Bool.False;
			
			if (!b)
			{
				Assert.IsTrue(true);
			}
			else
			{
				Assert.Fail();
			}
		}
		
		[Test]
		public void ValidExplicitConversionTo_bool()
		{
			bool b = (bool)Bool.True;
			Assert.IsTrue(b);
			
			b = (bool)Bool.False;
			Assert.IsFalse(b);
		}
		
		[Test][ExpectedException(typeof(System.InvalidOperationException))]
		public void InvalidExplicitConversionTo_bool()
		{
			// Bottom has no bool counterpart, so the explicit cast must throw
			// InvalidOperationException, and the test passes only if it does.
			bool b = (bool)Bool.Bottom;
		}
		
		[Test]
		public void ImplicitConversionOfString()
		{
			string s = (string)Bool.True;
			Assert.AreEqual("True", s);
			
			s = (string)Bool.False;
			Assert.AreEqual("False", s);
			
			s = (string)Bool.Bottom;
			Assert.AreEqual("Bottom", s);
		}
		
		[Test]
		public void Equality()
		{
			// == on Bool returns a Bool, not a bool, which is why each result is compared against
			// Bool.True or Bool.False.
			Assert.AreEqual(Bool.True, (Bool.True == Bool.True));
			Assert.AreEqual(Bool.True, (Bool.False == Bool.False));
			
			Assert.AreEqual(Bool.False, (Bool.True == Bool.False));
			Assert.AreEqual(Bool.False, (Bool.False == Bool.True));
			
			Assert.AreEqual(Bool.False, (Bool.True == Bool.Bottom));
			Assert.AreEqual(Bool.False, (Bool.Bottom == Bool.True));
			
			Assert.AreEqual(Bool.False, (Bool.False == Bool.Bottom));
			Assert.AreEqual(Bool.False, (Bool.Bottom == Bool.False));
			
			Assert.AreEqual(Bool.True, (Bool.Bottom == Bool.Bottom));
		}
		
		[Test]
		public void Inequality()
		{
			Assert.AreEqual(Bool.False, (Bool.True != Bool.True));
			Assert.AreEqual(Bool.False, (Bool.False != Bool.False));
			
			Assert.AreEqual(Bool.True, (Bool.True != Bool.False));
			Assert.AreEqual(Bool.True, (Bool.False != Bool.True));
			
			Assert.AreEqual(Bool.True, (Bool.True != Bool.Bottom));
			Assert.AreEqual(Bool.True, (Bool.Bottom != Bool.True));
			
			Assert.AreEqual(Bool.True, (Bool.False != Bool.Bottom));
			Assert.AreEqual(Bool.True, (Bool.Bottom != Bool.False));
			
			Assert.AreEqual(Bool.False, (Bool.Bottom != Bool.Bottom));
		}
		
		[Test]
		public void Negation()
		{
			Assert.AreEqual(Bool.False, (!Bool.True));
			Assert.AreEqual(Bool.True, (!Bool.False));
			// Negating Bottom yields Bottom, and the result is checked through its text form.
			Assert.AreEqual("Bool.Bottom", (!Bool.Bottom).ToString());
		}
		
        [Test]
		public void Conjunction()
		{
            Bool expected, actual;

            expected = (Bool.True);
            // For a user-defined type, C# evaluates x && y as x when operator false(x) holds, and
            // as x & y otherwise. So Bool.False on the left returns without & being called, while
            // Bottom on the left reaches & and yields the right operand; for example, Bottom &&
            // True gives True.
            actual = (Bool.True && Bool.True);
            Assert.AreEqual(expected, actual);
	
            expected = (Bool.False);
            actual = (Bool.True && Bool.False);
            Assert.AreEqual(expected, actual);

            expected = (Bool.False);
            actual = (Bool.False && Bool.True);
            Assert.AreEqual(expected, actual);
			
			expected = (Bool.False);
            actual = (Bool.False && Bool.False);
			Assert.AreEqual(expected, actual);
			
			expected = (Bool.True);
            actual = (Bool.True && Bool.Bottom);
			Assert.AreEqual(expected, actual);
			
			expected = (Bool.True);
            actual = (Bool.Bottom && Bool.True);
			Assert.AreEqual(expected, actual);
			
			expected = (Bool.False);
            actual = (Bool.False && Bool.Bottom);
			Assert.AreEqual(expected, actual);
			
			expected = (Bool.False);
            actual = (Bool.Bottom && Bool.False);
			Assert.AreEqual(expected, actual);
			
            actual = (Bool.Bottom && Bool.Bottom);
			Assert.AreEqual("Bool.Bottom", actual.ToString());
		}
        
		
        [Test]
		public void Disjunction()
		{
			Bool expected, actual;

            expected = (Bool.True);
            // C# evaluates x || y as x when operator true(x) holds, and as x | y otherwise. True
            // on the left short-circuits, and Bottom combined with False gives False, mirroring &&
            // with the roles of True and False swapped.
            actual = (Bool.True || Bool.True);
            Assert.AreEqual(expected, actual);
	
            expected = (Bool.True);
            actual = (Bool.True || Bool.False);
            Assert.AreEqual(expected, actual);

            expected = (Bool.True);
            actual = (Bool.False || Bool.True);
            Assert.AreEqual(expected, actual);
			
			expected = (Bool.False);
            actual = (Bool.False || Bool.False);
			Assert.AreEqual(expected, actual);
			
			expected = (Bool.False);
            actual = (Bool.False || Bool.Bottom);
			Assert.AreEqual(expected, actual);
			
			expected = (Bool.False);
            actual = (Bool.Bottom || Bool.False);
			Assert.AreEqual(expected, actual);
			
			expected = (Bool.True);
            actual = (Bool.True || Bool.Bottom);
			Assert.AreEqual(expected, actual);
			
			expected = (Bool.True);
            actual = (Bool.Bottom || Bool.True);
			Assert.AreEqual(expected, actual);
			
            actual = (Bool.Bottom || Bool.Bottom);
			Assert.AreEqual("Bool.Bottom", actual.ToString());
		}
		
		[Test]
		public void CompositeOperators()
		{
			// Starts from a plain bool through the implicit conversion. &= applies Bool's &
			// operator, whose results agree with the && table: True &= Bottom stays True, True &=
			// False gives False, and False &= Bottom stays False.
			Bool tmp = true;
			tmp &= true;
			
			Assert.AreEqual(Bool.True, tmp);
			
			tmp &= Bool.Bottom;
			
			Assert.AreEqual(Bool.True, tmp);
			
			tmp &= Bool.False;
			
			Assert.AreEqual(Bool.False, tmp);
			
			tmp &= Bool.Bottom;
			 
			Assert.AreEqual(Bool.False, tmp);
		}
		
		[Test]
		public void SpikeSBYTE()
		{
		}
	}
}
