/*
 * Tests how TraceTree turns log items into a tree of TraceNodes, one node per method frame, under
 * a root node at stack position -1. The three static properties build new mock items on every
 * read: Open3Methods enters Meth1, Meth2 and Meth3 in one item at stack position 2, CloseMethod2
 * exits Meth2 at position 1, and CloseMethod3 exits Meth3 at position 2. Each test builds a tree
 * from an item, calls Update with that item to open the nodes, and then feeds a second item and
 * checks which nodes close, which new nodes are added, and which contexts are marked as user
 * traces. Only the context for the frame at the item's stack position is a user trace; contexts
 * filled in for the other frames are not.
 */
using System;
using System.Collections;

using Calbelia.Security.Cryptography;
using Calbelia.Profile;
using Calbelia.ExtensionInterface;

using NUnit.Framework;
using System.Diagnostics;

namespace Calbelia.Diagnostics.Log
{	
	[TestFixture]
	public class TreeTest : Calbelia.Testing.TestCase
	{
		/// <summary>
		/// Frame names follow "Namespace.class[instance].Method", and the bracketed instance number
		/// takes part in node matching (see TreeUpdateTest1_2).
		/// </summary>
		static LogItem Open3Methods 
			{ 
				get
				{
					ArrayList list = new ArrayList();
					list.Add(new MokeLogFrame("NS1.class1[1].Meth1", "()", typeof(void).FullName));
					list.Add(new MokeLogFrame("NS1.class1[1].Meth2", "()", typeof(int).FullName));
					list.Add(new MokeLogFrame("NS1.class1[1].Meth3", "()", typeof(string).FullName));
					// After reversing, index 0 is Meth3 and index 2 is Meth1, so index 0 is the
					// innermost call; in the tree Meth1 ends up at depth 0 and Meth3 at depth 2.
					list.Reverse();
					MokeLogFrames mlfs = new MokeLogFrames((LogFrame[])list.ToArray(typeof(LogFrame)), 2);
					// Sequence id 1; the single parameter "3" is expected to appear on the entered
					// node as "(3)".
					return new MokeLogItem(1, mlfs, LogType.MethodEntry, TraceLevel.Info, null, new string[]{"3"}, null);
				}
			}

		static LogItem CloseMethod2
			{ 
				get
				{
					ArrayList list = new ArrayList();
					list.Add(new MokeLogFrame("NS1.class1[1].Meth2", "()", typeof(int).FullName));
					list.Reverse();
					// One frame at stack position 1, which is the depth of Meth2 in the tree that
					// Open3Methods builds.
					MokeLogFrames mlfs = new MokeLogFrames((LogFrame[])list.ToArray(typeof(LogFrame)), 1);
					return new MokeLogItem(2, mlfs, LogType.MethodExit, TraceLevel.Info, null, new string[]{"2"}, null);
				}
			}

		static LogItem CloseMethod3
			{ 
				get
				{
					ArrayList list = new ArrayList();
					list.Add(new MokeLogFrame("NS1.class1[1].Meth3", "()", typeof(string).FullName));
					list.Reverse();
					MokeLogFrames mlfs = new MokeLogFrames((LogFrame[])list.ToArray(typeof(LogFrame)), 2);
					// Same sequence id 2 as CloseMethod2; the value "a" is expected as Meth3's
					// return value.
					return new MokeLogItem(2, mlfs, LogType.MethodExit, TraceLevel.Info, null, new string[]{"a"}, null);
				}
			}

		[TestFixtureSetUp]
		public override void FixtureSetUp()
		{
			base.FixtureSetUp ();
		}

		[TestFixtureTearDown]
		public override void FixtureTearDown()
		{
			base.FixtureTearDown ();
		}


		[Test]
		public void BasicTreeTest1()
		{
			LogItem item1 = Open3Methods;
			// The constructor takes only thread and process details from the item; the root is the
			// last node until Update adds frames.
			TraceTree tree = new TraceTree(item1);

			Assert.IsNotNull(tree.RootNode);
			// The root sits at depth -1 with an open sequence id of -1, one level above the
			// outermost frame at depth 0.
			Assert.AreEqual(-1, tree.RootNode.StackPosition);
			Assert.AreEqual(-1, tree.RootNode.OpenContext.SequenceId);
			Assert.AreEqual(tree.RootNode, tree.LastNode);
			Assert.AreEqual(ThreadLogInfo.Create().ThreadNamespace, tree.ThreadNamespace);
			Assert.AreEqual(ThreadLogInfo.Create().ProcessId, tree.ProcessId);
			Assert.AreEqual(ThreadLogInfo.Create().ThreadId, tree.ThreadId);

			tree.Update(item1);
			Assert.IsNotNull(tree.RootNode);
			Assert.AreNotEqual(tree.RootNode, tree.LastNode);
			Assert.AreEqual(tree, tree.RootNode.Tree);

			TraceNode node = (TraceNode)tree.RootNode.LastChild;
			// Walks from depth 0 down to depth 2 while the frame index runs from 2 down to 0,
			// because the frame array is stored innermost first.
			for(int stackPosition = 2; stackPosition >= 0; stackPosition--)
			{				
				LogFrame f = item1.Frames[stackPosition];
				Assert.AreEqual(f.ClassFullName, node.ClassFullName);
				Assert.AreEqual(f.ClassInstanceId, node.ClassInstanceId);
				Assert.AreEqual(f.ClassName, node.ClassName);
				Assert.AreEqual(tree.ThreadNamespace, node.Tree.ThreadNamespace);
				Assert.AreEqual(f.MethodName, node.MethodName);
				Assert.AreEqual(f.Namespace, node.Namespace);
				Assert.AreEqual(f.ReturnType, node.ReturnType);
				Assert.IsNotNull(node.OpenContext);
				Assert.AreEqual(item1.SequenceId, node.OpenContext.SequenceId);
				Assert.IsNull(node.CloseContext);
				node = (TraceNode)node.LastChild;
			}
			// Only the innermost node gets the item's parameters, "(3)"; its ancestors keep the
			// frame's own "()".
			Assert.AreEqual("()", tree.LastNode.Parent.Parent.OpenContext.Parameters);
			Assert.AreEqual("()", tree.LastNode.Parent.OpenContext.Parameters);
			Assert.AreEqual("(3)", tree.LastNode.OpenContext.Parameters);
			Assert.IsFalse(tree.LastNode.Parent.Parent.OpenContext.IsUserTrace);
			Assert.IsFalse(tree.LastNode.Parent.OpenContext.IsUserTrace);
			Assert.IsTrue(tree.LastNode.OpenContext.IsUserTrace);

			TraceNode node1 = (TraceNode)tree.RootNode.LastChild;
			Assert.IsNotNull(node1.Parent);
			// Each level has exactly one child, so LastChild and Children[0] are the same node.
			Assert.AreEqual(1, node1.Children.Length);
			Assert.AreEqual(node1.Children[0], node1.LastChild);
			Assert.AreEqual(tree.LastNode, node1.LatestDeepChildNode);
			Assert.IsTrue(node1.IsParent(node1.Children[0]));

			TraceNode node2 = (TraceNode)node1.LastChild;
			Assert.IsTrue(node2.IsChild(node1));
			// IsChild holds only for a direct parent: the depth-2 node is a grandchild of node1,
			// so this is false.
			Assert.IsFalse(tree.LastNode.IsChild(node1));
			Assert.AreEqual(node1.LastChild, tree.LastNode.Parent);
			Assert.IsNull(tree.LastNode.LastChild);

			Assert.AreEqual(0, node1.StackPosition);
			Assert.AreEqual(1, node2.StackPosition);
			Assert.AreEqual(2, tree.LastNode.StackPosition);

			// GetAncestorAt(n) returns the node on this branch at depth n: depth 0 is node1
			// itself, and node1 has nothing at depth 1 above it, so null.
			Assert.AreEqual(node1, node1.GetAncestorAt(0));
			Assert.AreEqual(node1, tree.LastNode.GetAncestorAt(0));
			Assert.IsNull(node1.GetAncestorAt(1));
		}

		[Test]
		public void BasicTreeTest2()
		{
			LogItem item1 = Open3Methods;
			(item1 as MokeLogItem).Type = LogType.MethodExit;
			TraceTree tree = new TraceTree(item1);
			tree.Update(item1);

			TraceNode node = (TraceNode)tree.RootNode.LastChild;
			Assert.IsNotNull(node.OpenContext);
			Assert.IsNotNull((node.LastChild as TraceNode).OpenContext);
			Assert.IsNotNull(tree.LastNode.OpenContext);
			Assert.IsNull(node.CloseContext);
			Assert.IsNull((node.LastChild as TraceNode).CloseContext);
			// Only the innermost node gets a close context, with "3" as its return value; the two
			// outer nodes stay open.
			Assert.IsNotNull(tree.LastNode.CloseContext);
			Assert.IsFalse(node.OpenContext.IsUserTrace);
			Assert.IsFalse((node.LastChild as TraceNode).OpenContext.IsUserTrace);
			Assert.IsFalse(tree.LastNode.OpenContext.IsUserTrace);
			Assert.IsTrue(tree.LastNode.CloseContext.IsUserTrace);
			Assert.AreEqual("3", tree.LastNode.CloseContext.ReturnValue);
			Assert.AreEqual(item1.SequenceId, tree.LastNode.CloseContext.SequenceId);
		}

	
		[Test]
		public void TreeUpdateTest1()
		{
			LogItem item1 = Open3Methods;
			TraceTree tree = new TraceTree(item1);
			tree.Update(item1);

			LogItem closeMethod = CloseMethod2;
			// An exit at depth 1 whose frame matches the open Meth2 node closes that node, and
			// first closes Meth3 below it.
			tree.Update(closeMethod);

			TraceNode node = (TraceNode)tree.RootNode.LastChild;
			Assert.AreEqual(1, node.Children.Length);
			Assert.AreEqual(node.LastChild, tree.LastNode);
			// Meth3 is closed by the same item, with sequence id 2, but as a non-user context with
			// no return value; only Meth2's close is a user trace.
			Assert.IsNotNull(node.LatestDeepChildNode.CloseContext);
			Assert.IsNotNull(node.LatestDeepChildNode.Parent.CloseContext);
			Assert.IsFalse(node.LatestDeepChildNode.CloseContext.IsUserTrace);
			Assert.IsTrue(node.LatestDeepChildNode.Parent.CloseContext.IsUserTrace);
			Assert.IsNull(node.LatestDeepChildNode.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, node.LatestDeepChildNode.CloseContext.SequenceId);
			Assert.AreEqual("2", tree.LastNode.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, tree.LastNode.CloseContext.SequenceId);
			
		}

		[Test]
		public void TreeUpdateTest1_2()
		{
			LogItem item1 = Open3Methods;
			TraceTree tree = new TraceTree(item1);
			tree.Update(item1);
			TraceNode node0 = tree.RootNode.LatestDeepChildNode;

			LogItem closeMethod = CloseMethod2;
			(closeMethod.Frames[0] as MokeLogFrame).MethodFullName = "NS1.class1[2].Meth2";
			tree.Update(closeMethod);

			TraceNode trunk = (TraceNode)tree.RootNode.LastChild;
			// Unmatched, the old Meth2 and Meth3 are closed, and a new sibling under Meth1 is both
			// opened and closed by the one exit item.
			Assert.AreEqual(2, trunk.Children.Length);
			Assert.AreEqual(trunk.LastChild, tree.LastNode);
			Assert.IsTrue(tree.LastNode.IsClosed);
			Assert.IsTrue((trunk.Children[0] as TraceNode).IsClosed);
			Assert.IsNotNull(node0.CloseContext);
			Assert.IsNotNull(node0.Parent.CloseContext);
			Assert.IsNotNull(tree.LastNode.OpenContext);
			Assert.IsNotNull(tree.LastNode.CloseContext);
			Assert.IsFalse(node0.CloseContext.IsUserTrace);
			Assert.IsFalse(node0.Parent.CloseContext.IsUserTrace);
			Assert.IsFalse(tree.LastNode.OpenContext.IsUserTrace);
			Assert.IsTrue(tree.LastNode.CloseContext.IsUserTrace);
			Assert.IsNull(node0.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, node0.CloseContext.SequenceId);
			Assert.IsNull(node0.Parent.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, node0.Parent.CloseContext.SequenceId);
			// The new node's open context is filled in from the exit item: the frame's "()" and
			// sequence id 2, not a user trace.
			Assert.AreEqual("()", tree.LastNode.OpenContext.Parameters);
			Assert.AreEqual(closeMethod.SequenceId, tree.LastNode.OpenContext.SequenceId);
			Assert.AreEqual("2", tree.LastNode.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, tree.LastNode.CloseContext.SequenceId);			
		}

		[Test]
		public void TreeUpdateTest2()
		{
			LogItem item1 = Open3Methods;
			TraceTree tree = new TraceTree(item1);
			tree.Update(item1);
			TraceNode node0 = tree.RootNode.LatestDeepChildNode;

			LogItem closeMethod = CloseMethod2;
			(closeMethod as MokeLogItem).Type = LogType.MethodEntry;
			tree.Update(closeMethod);

			TraceNode node = (TraceNode)tree.RootNode.LastChild;
			// Old Meth2 and Meth3 are closed, and a second child under Meth1 is opened with "(2)"
			// and no close context.
			Assert.AreEqual(2, node.Children.Length);
			Assert.AreEqual(node.LastChild, tree.LastNode);
			Assert.IsNotNull(node0.CloseContext);
			Assert.IsNotNull(node0.Parent.CloseContext);
			Assert.IsNotNull(tree.LastNode.OpenContext);
			Assert.IsNull(tree.LastNode.CloseContext);
			Assert.IsFalse(node0.CloseContext.IsUserTrace);
			Assert.IsFalse(node0.Parent.CloseContext.IsUserTrace);
			Assert.IsTrue(tree.LastNode.OpenContext.IsUserTrace);
			Assert.IsNull(node0.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, node0.CloseContext.SequenceId);
			Assert.IsNull(node0.Parent.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, node0.Parent.CloseContext.SequenceId);
			Assert.AreEqual("(2)", tree.LastNode.OpenContext.Parameters);
			Assert.AreEqual(closeMethod.SequenceId, tree.LastNode.OpenContext.SequenceId);
		}

		[Test]
		public void TreeUpdateTest3()
		{
			LogItem item1 = Open3Methods;
			TraceTree tree = new TraceTree(item1);
			tree.Update(item1);
			TraceNode node0 = tree.RootNode.LatestDeepChildNode;

			LogItem closeMethod = CloseMethod2;
			(closeMethod.Frames[0] as MokeLogFrame).MethodFullName = "NS1.class1[1].Meth4";
			tree.Update(closeMethod);

			TraceNode node = (TraceNode)tree.RootNode.LastChild;
			Assert.AreEqual(2, node.Children.Length);
			Assert.AreEqual(node.LastChild, tree.LastNode);
			Assert.IsTrue(tree.LastNode.IsClosed);
			Assert.IsTrue((node.Children[0] as TraceNode).IsClosed);
			Assert.IsNotNull(node0.CloseContext);
			Assert.IsNotNull(node0.Parent.CloseContext);
			Assert.IsNotNull(tree.LastNode.OpenContext);
			Assert.IsNotNull(tree.LastNode.CloseContext);
			Assert.IsFalse(node0.CloseContext.IsUserTrace);
			Assert.IsFalse(node0.Parent.CloseContext.IsUserTrace);
			Assert.IsFalse(tree.LastNode.OpenContext.IsUserTrace);
			Assert.IsTrue(tree.LastNode.CloseContext.IsUserTrace);
			Assert.IsNull(node0.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, node0.CloseContext.SequenceId);
			Assert.IsNull(node0.Parent.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, node0.Parent.CloseContext.SequenceId);
			Assert.AreEqual("()", tree.LastNode.OpenContext.Parameters);
			Assert.AreEqual(closeMethod.SequenceId, tree.LastNode.OpenContext.SequenceId);
			Assert.AreEqual("2", tree.LastNode.CloseContext.ReturnValue);
			Assert.AreEqual(closeMethod.SequenceId, tree.LastNode.CloseContext.SequenceId);
		}

		[Test]
		public void TreeUpdateTest4()
		{
			LogItem item1 = Open3Methods;
			TraceTree tree = new TraceTree(item1);
			tree.Update(item1);
			TraceNode node0 = tree.RootNode.LatestDeepChildNode;

			LogItem closeMethod = CloseMethod2;
			(closeMethod as MokeLogItem).StackPosition = 2;
			tree.Update(closeMethod);

			TraceNode node = (TraceNode)tree.RootNode.LastChild;
			Assert.AreEqual(1, node.Children.Length);
			Assert.IsTrue(node.IsOpened);
			TraceNode node1 = (node.LastChild as TraceNode);
			Assert.IsTrue(node1.IsOpened);
			// Meth1 and Meth2 stay open; under Meth2, Meth3 is closed by a non-user context and a
			// new Meth2 node is added beside it, opened and closed by the exit.
			Assert.AreEqual(2, node1.Children.Length);
			TraceNode node2 = (node1.Children[0] as TraceNode);
			Assert.IsTrue(node2.IsClosed);
			Assert.IsTrue(node2.OpenContext.IsUserTrace);
			Assert.IsFalse(node2.CloseContext.IsUserTrace);
			TraceNode node3 = (node1.Children[1] as TraceNode);
			Assert.IsTrue(node3.IsClosed);
			Assert.IsFalse(node3.OpenContext.IsUserTrace);
			Assert.IsTrue(node3.CloseContext.IsUserTrace);
			Assert.AreEqual("2", node3.CloseContext.ReturnValue);
			Assert.AreEqual(tree.LastNode, node3);
		}

		[Test]
		public void TreeUpdateTest5()
		{
			LogItem item1 = Open3Methods;
			TraceTree tree = new TraceTree(item1);
			tree.Update(item1);
			TraceNode node0 = tree.RootNode.LatestDeepChildNode;

			LogItem closeMethod = CloseMethod3;
			// An exit at depth 2 that matches Meth3 exactly closes only that node, and adds none.
			tree.Update(closeMethod);

			TraceNode node = (TraceNode)tree.RootNode.LastChild;
			Assert.AreEqual(1, node.Children.Length);
			Assert.IsTrue(node.IsOpened);
			TraceNode node1 = (node.LastChild as TraceNode);
			Assert.IsTrue(node1.IsOpened);
			// No sibling was added, and both ancestors stay open.
			Assert.AreEqual(1, node1.Children.Length);
			TraceNode node2 = (node1.LastChild as TraceNode);
			Assert.IsTrue(node2.IsClosed);
			Assert.IsTrue(node2.OpenContext.IsUserTrace);
			Assert.IsTrue(node2.CloseContext.IsUserTrace);
			Assert.AreEqual("(3)", node2.OpenContext.Parameters);
			Assert.AreEqual("a", node2.CloseContext.ReturnValue);
			Assert.AreEqual(tree.LastNode, node2);
			Assert.AreEqual(tree.LastNode.Parent, node1);
		}
	}
}
