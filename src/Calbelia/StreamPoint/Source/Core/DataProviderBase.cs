/*
 * Abstract base that binds a data provider to the ISource given at construction; the private
 * parameterless constructor means every subclass must pass one.
 */
namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// DataProviderBase
	//--------------------------------------------------------------------------------
	public abstract class DataProviderBase
	{
		private ISource m_source;
		private DataProviderBase()
		{
		}
		public DataProviderBase(ISource source)
		{
			m_source = source;
		}
		public ISource Source
		{
			get{ return m_source; }
		}
	}
}
