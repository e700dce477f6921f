/*
 * Checks how TraceNode builds itself from a LogItem inside a TraceTree: which frame data it
 * copies, how open and close contexts form for opening and closing items, when two nodes compare
 * equal, and how GetAncestorAt answers. Static properties create fixture log items from mock
 * frames. Each read builds a new item, so a test may alter an item's frame or type without
 * affecting later reads. Each test builds a tree from a log item, then one or more nodes against
 * that tree using the item's stack position.
 */
using System;
using System.Collections;
using System.Diagnostics;

using NUnit.Framework;

using Calbelia.Testing;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.Diagnostics.Log
{
	#region class TraceNodeTest 

	/// <summary>
	/// Summary description for TraceNodeTest.
	/// </summary>
	[TestFixture]
	public class TraceNodeTest : TestCase
	{
		/// <summary>
		/// Opening entry for Meth1 of NS1.class1[1], taking one Int32, returning Int32, with the
		/// single value "3".
		/// </summary>
		private static LogItem OpenMethod1
		{
			get
			{
				ArrayList list = new ArrayList();
				list.Add(new MokeLogFrame("NS1.class1[1].Meth1", "(System.Int32)", typeof(int).FullName));
				list.Reverse();
				MokeLogFrames frames = new MokeLogFrames((LogFrame[])list.ToArray(typeof(LogFrame)), 1);
				// The item is typed OPEN_METHOD at TraceLevel.Info with the value array {"3"},
				// which InitializationTest expects to surface as the open parameters "(3)".
				return new MokeLogItem(1, frames, LogType.OPEN_METHOD, TraceLevel.Info, null, new string[]{"3"}, null);
			}
		}

		/// <summary>
		/// Same shape as OpenMethod1 but for Meth2 taking a String, so a node built from it differs
		/// from one built from OpenMethod1.
		/// </summary>
		private static LogItem OpenMethod2
		{
			get
			{
				ArrayList list = new ArrayList();
				list.Add(new MokeLogFrame("NS1.class1[1].Meth2", "(System.String)", typeof(string).FullName));
				list.Reverse();
				MokeLogFrames frames = new MokeLogFrames((LogFrame[])list.ToArray(typeof(LogFrame)), 1);
				return new MokeLogItem(1, frames, LogType.OPEN_METHOD, TraceLevel.Info, null, new string[]{"3"}, null);
			}
		}
		
		/// <summary>
		/// Closing entry for Meth2 with no parameters, returning Int32, with value "2".
		/// </summary>
		private static LogItem CloseMethod2
		{
			get
			{
				ArrayList list = new ArrayList();
				list.Add(new MokeLogFrame("NS1.class1[1].Meth2", "()", typeof(int).FullName));
				list.Reverse();
				MokeLogFrames frames = new MokeLogFrames((LogFrame[])list.ToArray(typeof(LogFrame)), 1);
				return new MokeLogItem(2, frames, LogType.CLOSE_METHOD, TraceLevel.Info, null, new string[]{"2"}, null);
			}
		}

		/// <summary>
		/// Closing entry for Meth3 returning String with value "a"; unlike the others, its frames
		/// are built with 2 as the second argument.
		/// </summary>
		private static LogItem CloseMethod3
		{
			get
			{
				ArrayList list = new ArrayList();
				list.Add(new MokeLogFrame("NS1.class1[1].Meth3", "()", typeof(string).FullName));
				list.Reverse();
				MokeLogFrames frames = new MokeLogFrames((LogFrame[])list.ToArray(typeof(LogFrame)), 2);
				return new MokeLogItem(2, frames, LogType.CLOSE_METHOD, TraceLevel.Info, null, new string[]{"a"}, null);
			}
		}

		#region -> SetUp/TearDown

		///<summary>	
		///	Set-up for the fixture
		///</summary>
		[TestFixtureSetUp]
		public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}

		///<summary>	
		///	Tear down for the fixture
		///</summary>
		[TestFixtureTearDown]
		public override void FixtureTearDown()
		{
			base.FixtureTearDown();
		}
		#endregion

		#region ->tests

		///<summary>
		///	-> it should work
		///</summary>
		[Test]
		public void InitializationTest()
		{
			LogItem logItem = OpenMethod1;
			TraceTree tree = new TraceTree(logItem);
			TraceNode node = new TraceNode(tree, logItem, logItem.StackPosition);
			Assert.AreEqual(logItem.Frames[0].MethodFullName, node.MethodFullName);
			Assert.AreEqual(logItem.Frames[0].ClassFullName, node.ClassFullName);
			Assert.AreEqual(logItem.Frames[0].ClassInstance, node.ClassInstance);
			Assert.AreEqual(logItem.Frames[0].ClassInstanceId, node.ClassInstanceId);
			Assert.AreEqual(logItem.Frames[0].ClassName, node.ClassName);
			Assert.AreEqual(logItem.Frames[0].MethodName, node.MethodName);
			Assert.AreEqual(logItem.Frames[0].Namespace, node.Namespace);
			Assert.AreEqual(logItem.Frames[0].Parameters, node.Parameters);
			Assert.AreEqual(logItem.Frames[0].ReturnType, node.ReturnType);
			Assert.AreEqual(logItem.StackPosition, node.StackPosition);
			Assert.IsTrue(node.IsOpened);
			Assert.AreEqual(tree, node.Tree);
			Assert.AreEqual(0, node.Children.Length);
			Assert.IsNull(node.Parent);
			Assert.IsNull(node.LastChild);
			// With no children, the deepest latest child is the node itself.
			Assert.AreEqual(node, node.LatestDeepChildNode);
			Assert.IsNotNull(node.OpenContext);
			Assert.IsNull(node.CloseContext);
			
			Assert.AreEqual(
				logItem.SequenceId, 
				node.OpenContext.SequenceId);
			
			// The value "3" from OpenMethod1 is expected back wrapped in parentheses as the open
			// parameters.
			Assert.AreEqual(
				"(3)", 
				node.OpenContext.Parameters);
			
			Assert.IsTrue(node.OpenContext.IsUserTrace);
		}

		///<summary>
		///	-> it should work
		///</summary>
		[Test]
		[ExpectedException(typeof(PreconditionException))]
		public void InitializationTest2()
		{
			LogItem logItem = OpenMethod1;
			TraceTree tree = new TraceTree(logItem);
			// Stack position 0 is rejected by a precondition, which the ExpectedException
			// attribute requires.
			new TraceNode(tree, logItem, 0);	
		}

		///<summary>
		///	-> it should work
		///</summary>
		[Test]
		public void InitializationTest3()
		{
			LogItem logItem = OpenMethod1;
			(logItem.Frames[0] as MokeLogFrame).MethodFullName = "NS1.class1.Meth1";
			// The frame's method name no longer carries the "[1]" instance marker; the node is
			// still expected to report the same names and instance values as the frame.
			TraceTree tree = new TraceTree(logItem);
			TraceNode node = new TraceNode(tree, logItem, logItem.StackPosition);
			Assert.AreEqual(logItem.Frames[0].MethodFullName, node.MethodFullName);
			Assert.AreEqual(logItem.Frames[0].ClassFullName, node.ClassFullName);
			Assert.AreEqual(logItem.Frames[0].ClassInstance, node.ClassInstance);
			Assert.AreEqual(logItem.Frames[0].ClassInstanceId, node.ClassInstanceId);

			//Check for close context
			(logItem as MokeLogItem).Type = LogType.CLOSE_METHOD;
			// The same item, now typed CLOSE_METHOD, is expected to give a closed node that still
			// has an open context. That open context takes the item's sequence id and empty
			// parameters "()" and is not a user trace. The close context holds "3" as the return
			// value and is a user trace.
			node = new TraceNode(tree, logItem, logItem.StackPosition);
			Assert.IsTrue(node.IsClosed);
			Assert.IsNotNull(node.OpenContext);
			
			Assert.AreEqual(
				logItem.SequenceId, 
				node.OpenContext.SequenceId);
			
			Assert.AreEqual(
				"()", 
				node.OpenContext.Parameters);
			
			Assert.IsFalse(node.OpenContext.IsUserTrace);

			Assert.IsNotNull(node.CloseContext);
			
			Assert.AreEqual(
				logItem.SequenceId, 
				node.CloseContext.SequenceId);
			
			Assert.AreEqual(
				"3", 
				node.CloseContext.ReturnValue);
			
			Assert.IsTrue(node.CloseContext.IsUserTrace);

		}

		///<summary>
		///	-> EqualsTest
		///</summary>
		[Test]
		public void EqualsTest()
		{
			LogItem logItem = OpenMethod1;
			TraceTree tree = new TraceTree(logItem);
			TraceNode node = new TraceNode(tree, logItem, logItem.StackPosition);

			LogItem logItem2 = OpenMethod2;
			TraceNode node2 = new TraceNode(tree, logItem2, logItem2.StackPosition);

			//Basic Type test (shouldn't be equals)
			Assert.IsTrue(node.Equals(node));
			Assert.IsFalse(node.Equals(node2));
			
			//MethodFullName
			logItem2 = OpenMethod1;
			node2 = new TraceNode(tree, logItem2, logItem2.StackPosition);
			Assert.IsTrue(node.Equals(node2));
			logItem2 = OpenMethod1;
			(logItem2.Frames[0] as MokeLogFrame).MethodFullName = "NS1.class1.Meth1";
			node2 = new TraceNode(tree, logItem2, logItem2.StackPosition);
			// A name without the instance marker is still expected to equal the one with "[1]".
			Assert.IsTrue(node.Equals(node2));
			logItem2 = OpenMethod1;
			(logItem2.Frames[0] as MokeLogFrame).MethodFullName = "NS1.class1[2].Meth1";
			node2 = new TraceNode(tree, logItem2, logItem2.StackPosition);
			// A different instance marker, "[2]", makes the nodes unequal.
			Assert.IsFalse(node.Equals(node2));
			
			//StackPosition test (shouldn't be equals)
			logItem2 = OpenMethod1;
			(logItem2 as MokeLogItem).StackPosition = 2;
			node2 = new TraceNode(tree, logItem2, logItem2.StackPosition);
			// Changing the stack position to 2 makes the nodes unequal, as do a void return type
			// and String parameters below.
			Assert.IsFalse(node.Equals(node2));
			
			//ReturnType test (shouldn't be equals)
			logItem2 = OpenMethod1;
			(logItem2.Frames[0] as MokeLogFrame).ReturnType = typeof(void).FullName;
			node2 = new TraceNode(tree, logItem2, logItem2.StackPosition);
			Assert.IsFalse(node.Equals(node2));
			
			//Args test (shouldn't be equals)
			logItem2 = OpenMethod1;
			(logItem2.Frames[0] as MokeLogFrame).Parameters = "(System.String)";
			node2 = new TraceNode(tree, logItem2, logItem2.StackPosition);
			Assert.IsFalse(node.Equals(node2));
		}

		///<summary>
		///	-> it should work
		///</summary>
		[Test]
		public void GetAncestorTest()
		{
			LogItem logItem = OpenMethod1;
			TraceTree tree = new TraceTree(logItem);
			TraceNode node = new TraceNode(tree, logItem, logItem.StackPosition);
			// Only index 1 is expected to yield the node itself; indexes 0 and 2 give null, as the
			// node has no parent.
			Assert.IsNull(node.GetAncestorAt(0));
			Assert.AreEqual(node, node.GetAncestorAt(1));
			Assert.IsNull(node.GetAncestorAt(2));
		}

		#endregion
	}
	#endregion
}
