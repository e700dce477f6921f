/*
 * Keeps audio outputs in the inherited m_items list and looks them up by the string form of their
 * device Id.
 */
using System;
using System.Collections;
using Calbelia;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Engine
{
	/// <summary>
	/// Strongly typed collection of <see cref="AudioOutput"/> objects.
	/// </summary>
	public class AudioOutputCollection : ItemCollection, IAudioOutputCollection
	{
		#region Constructors & Destructors
		public AudioOutputCollection()
		{}

		public AudioOutputCollection(ICollection c)
		{
			m_items.AddRange(c);
		}
		#endregion

		#region Properties section
		public ICollection Collection
		{
			get { return m_items; }
		}
		#endregion

		#region Methods
		public void Add(IAudioOutput audioOutput)
		{
			m_items.Add(audioOutput);
		}

		/// <summary>
		/// When no output has that Id, Find yields null, which is passed to m_items.Remove and then
		/// returned to the caller.
		/// </summary>
		public IAudioOutput Remove(string id)
		{
			IAudioOutput ao = Find(id);
			m_items.Remove(ao);
			return ao;
		}

		/// <summary>
		/// Linear scan with culture-sensitive string.CompareTo; returns the first output whose
		/// device Id text matches, or null when none does.
		/// </summary>
		public IAudioOutput Find(string id)
		{
			foreach (IAudioOutput ao in m_items)
			{
				if (ao.Device.Id.ToString().CompareTo(id) == 0)
					return ao;
			}

			return null;
		}
		#endregion
	}
}
