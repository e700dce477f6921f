/*
 * A binding list that reports itself as private; it can be chained in front of a next binding
 * list.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal sealed class PrivateBindingList : BindingList
	{
		public PrivateBindingList() : base()
		{
		}

		public PrivateBindingList(IBindingList nextBindingList)
			: base(nextBindingList)
		{
		}

		#region IBindingList Members

		public override bool IsPrivate
		{
			get
			{
				return (true);
			}
		}

		#endregion
	}
}
