/*
 * Producer is an Observable whose Produce increments State and then notifies observers with the
 * new value, so the first call sends 1. The test checks that a new producer has no observers and
 * that producing with none attached does not throw.
 */
using NUnit.Framework;

namespace Calbelia.Notifications
{
	#region Producer
	
	/// <summary>
	/// Producer
	/// </summary>
	public class Producer : Observable
	{
		int m_state = 0;
		
		public int State
		{
			get{ return m_state; }
			set{ m_state = value; }
		}
			
		public void Produce()
		{
			++State;

			Notify(new NotificationEventArgs(State));
		}
	}
	
	#endregion Producer
	
	/// <summary>
	/// Observer Observable class Test
	/// </summary>
	[TestFixture]
	public class ObserverObservableTest
	{
		[SetUp]
		public void SetUp(){}
                      
		[TearDown]
		public void TearDown(){}

		[Test]
		public void ZeroConsumerOneProducer()
		{
			Producer prod = new Producer();
			Assert.IsTrue( prod.ObserversCount == 0 );
			prod.Produce();
		}
   }
}
