using System;
using System.Threading;
using System.Runtime.Remoting.Messaging;

using NUnit.Framework;

using Calbelia.Collections;

namespace Calbelia.Threading
{
	[TestFixture] 
	public class BinaryInterthreadPipeTest
	{
		private BinaryInterthreadPipe m_pipe;

		[SetUp] 
		public void SetUp() 
		{
		}

		[TearDown] 
		public void TearDown() 
		{
			m_pipe.Cancel();
		}

    [Test]
    public void StartRead_Write()
    {
      // A capacity of 3 is smaller than every packet here, so writes have to wait for reads to
      // drain.
      m_pipe = new BinaryInterthreadPipe(3);

      byte [] sent = new byte [] {1, 2, 3, 4, 5};
      byte [] received = new byte [5];

      // start a possibly blocking read operation
      IAsyncResult readResult = new BufferHandler(m_pipe.ReadExact).BeginInvoke(received, 0, received.Length, new AsyncCallback(DoneBuffer), null);
      // perform a possibly blocking write operation
      m_pipe.WriteExact(sent, 0, sent.Length);
      // wait for the read operation to complete
      readResult.AsyncWaitHandle.WaitOne();
      // compare the sent and received arrays
      Calbelia.Testing.Assert.AreEqual(sent, received);
    }

    ///This test inserts the start of a packet onto the queue. 
    [Test]
    public void Write_StartRead_Write()
    {
      m_pipe = new BinaryInterthreadPipe(3);

      byte [] sent = new byte [] {1, 2, 3, 4, 5};
      byte [] received = new byte [5];

      // Two bytes fit the capacity of 3, so this write returns before any reader exists.
      m_pipe.WriteExact(sent, 0, 2);
      // start a possibly blocking read operation
      IAsyncResult readResult = new BufferHandler(m_pipe.ReadExact).BeginInvoke(received, 0, received.Length, new AsyncCallback(DoneBuffer), null);
      // perform a possibly blocking write operation
      m_pipe.WriteExact(sent, 2, 3);
      // wait for the read operation to complete
      readResult.AsyncWaitHandle.WaitOne();
      // compare the sent and received arrays
		Calbelia.Testing.Assert.AreEqual(sent, received);
    }

	/// <summary>
	/// This uses a queue that is too small for the whole packet. It also inserts
	/// the data after the receive has been started.
	/// </summary>
	[Test]
	public void StartRead_StartWrite() 
	{
	  m_pipe = new BinaryInterthreadPipe(3);

		byte [] sent;

		sent = new byte [20];
		sent[0] =1;
		sent[1] =2;
		sent[2] =3;
		sent[3] =4;
		sent[4] =5;
		sent[5] =6;
		sent[6] =7;
		sent[7] =8;
		sent[8] =9;
		sent[9] =10;
		sent[10] =11;
		sent[11] =12;
		sent[12] =13;
		sent[13] =14;
		sent[14] =15;
		sent[15] =16;
		sent[16] =17;
		sent[17] =18;
		sent[18] =19;
		sent[19] =20;
		byte [] receiveBuffer = new byte [20];
		// Both ends run as async delegates; only the read is awaited, as it ends only after all 20
		// bytes pass through.
		IAsyncResult readResult = new BufferHandler(m_pipe.ReadExact).BeginInvoke(receiveBuffer, 0, receiveBuffer.Length, new AsyncCallback(DoneBuffer), null);
		new BufferHandler(m_pipe.WriteExact).BeginInvoke(sent, 0, sent.Length, new AsyncCallback(DoneBuffer), null);
		readResult.AsyncWaitHandle.WaitOne();
		Calbelia.Testing.Assert.AreEqual(sent, receiveBuffer);
	}
		
	/// <summary>
	/// This uses a queue that is too small for the whole packet. It also inserts
	/// the data after the receive has been started. In addition the data is written
	/// one byte at time to maximize overlapping reads and writes.
	/// </summary>
	[Test]
	public void StartRead_StartWriteOneBytePackets() 
	{
	  m_pipe = new BinaryInterthreadPipe(3);

		byte [] sent;

		sent = new byte [20];
		sent[0] =1;
		sent[1] =2;
		sent[2] =3;
		sent[3] =4;
		sent[4] =5;
		sent[5] =6;
		sent[6] =7;
		sent[7] =8;
		sent[8] =9;
		sent[9] =10;
		sent[10] =11;
		sent[11] =12;
		sent[12] =13;
		sent[13] =14;
		sent[14] =15;
		sent[15] =16;
		sent[16] =17;
		sent[17] =18;
		sent[18] =19;
		sent[19] =20;
		byte [] receiveBuffer = new byte [20];
		IAsyncResult readResult = new BufferHandler(m_pipe.ReadExact).BeginInvoke(receiveBuffer, 0, receiveBuffer.Length, new AsyncCallback(DoneBuffer), null);
		// One-byte writes make many small writes interleave with the waiting read.
		new BufferHandler(WriteOneBytePackets).BeginInvoke(sent, 0, sent.Length, new AsyncCallback(DoneBuffer), null);
		readResult.AsyncWaitHandle.WaitOne();
		Calbelia.Testing.Assert.AreEqual(sent, receiveBuffer);
	}

		[Test]
		public void CancelBeforeRead()
		{
		  m_pipe = new BinaryInterthreadPipe(3);
			byte [] receiveBuffer = new byte [20];
			m_pipe.Cancel();
			// Uses the wrapper that catches cancellation, so a read on a cancelled pipe should end
			// within a second instead of blocking.
			IAsyncResult readResult = new BufferHandler(ReadExact).BeginInvoke(receiveBuffer, 0, receiveBuffer.Length, new AsyncCallback(DoneBuffer), null);
			Assert.IsTrue(readResult.AsyncWaitHandle.WaitOne(1000, false));
		}

		[Test]
		public void CancelAfterRead()
		{
		  m_pipe = new BinaryInterthreadPipe(3);
			byte [] receiveBuffer = new byte [20];
			IAsyncResult readResult = new BufferHandler(ReadExact).BeginInvoke(receiveBuffer, 0, receiveBuffer.Length, new AsyncCallback(DoneBuffer), null);
			// The sleep gives the read time to block before Cancel, so the test covers waking a
			// waiting reader.
			Thread.Sleep(100);
			m_pipe.Cancel();
			Assert.IsTrue(readResult.AsyncWaitHandle.WaitOne(1000, false));
		}

		[Test]
		public void CancelBeforeWrite()
		{
		  m_pipe = new BinaryInterthreadPipe(3);
		
			byte [] sent  = new byte [] {1, 2,  3,  4,  5,  6,  7,  8,  9, 10,
				11, 12, 13, 14, 15, 16, 17, 18, 19, 20};
			m_pipe.Cancel();
			IAsyncResult writeResult = new BufferHandler(WriteExact).BeginInvoke(sent, 0, sent.Length, new AsyncCallback(DoneBuffer), null);
			Assert.IsTrue(writeResult.AsyncWaitHandle.WaitOne(1000, false));
		}

		[Test]
		public void CancelAfterWrite()
		{
		  m_pipe = new BinaryInterthreadPipe(3);
		
			byte [] sent  = new byte [] {1, 2,  3,  4,  5,  6,  7,  8,  9, 10,
				11, 12, 13, 14, 15, 16, 17, 18, 19, 20};
			IAsyncResult writeResult = new BufferHandler(WriteExact).BeginInvoke(sent, 0, sent.Length, new AsyncCallback(DoneBuffer), null);
			// After 100 ms the write is blocked on the full pipe; Cancel must release it.
			Thread.Sleep(100);
			m_pipe.Cancel();
			Assert.IsTrue(writeResult.AsyncWaitHandle.WaitOne(1000, false));
		}

		/// <summary>
		/// EndInvoke is called so each async delegate is completed and any exception it threw comes
		/// back here.
		/// </summary>
		private void DoneBuffer(IAsyncResult ar)
		{
			BufferHandler del = (BufferHandler) ((AsyncResult)ar).AsyncDelegate;
			del.EndInvoke(ar);
		}

		private void ReadExact(byte [] array, int offset, int count)
		{
			try
			{
				m_pipe.ReadExact(array, offset, count);
			}
			catch (Calbelia.OperationCanceledException)
			{
				Console.WriteLine("ReadExact Canceled");
			}
		}

		private void WriteExact(byte [] array, int offset, int count)
		{
			try
			{
				m_pipe.WriteExact(array, offset, count);
			}
			catch (Calbelia.OperationCanceledException)
			{
				Console.WriteLine("WriteExact Canceled");
			}
		}

		private void WriteOneBytePackets(byte [] array, int offset, int count)
		{
			int i = 0;
			while (i < count)
			{
				m_pipe.WriteExact(array, offset, 1);
				++i;
				++offset;
			}
		}

    private delegate void BufferHandler(byte [] array, int offset, int size);

	}
}
