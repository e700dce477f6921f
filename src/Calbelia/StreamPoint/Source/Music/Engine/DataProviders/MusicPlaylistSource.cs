/*
 * Represents a playlist source identified by an Id and a Name, both kept in the item's property
 * indexer under the keys "Id" and "Name". Instances come only from Create. Equality and hashing
 * depend on Id alone, and ToString prints both values.
 */
using System;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
	public class MusicPlaylistSource : ItemBase, IMusicPlaylistSource
	{
		public const string NamePropertyName = "Name";
		public const string IdPropertyName = "Id";

		private MusicPlaylistSource (string id, string name)
		{
			Require.IsNotEmpty (id);
			Require.IsNotEmpty (name);

			Id = id;
			Name = name;
		}

		public static IMusicPlaylistSource Create (string id, string name)
		{
			return new MusicPlaylistSource (id, name);
		}

		public override string ToString ()
		{
			// For Id "7" and Name "Jazz" this produces the text [MusicPlaylistSource: Id=7,
			// Name=Jazz].
			return string.Format
				(
					"[{0}: {1}={2}, {3}={4}]",
					this.GetType ().Name,
					IdPropertyName, Id,
					NamePropertyName, Name
				);
		}

		public override bool Equals (object obj)
		{
			return Equals (obj as IMusicPlaylistSource);
		}

		#region IMusicPlaylistSource Members
		public bool Equals (IMusicPlaylistSource musicPlaylistSource)
		{
			if (Object.ReferenceEquals (musicPlaylistSource, null)) {
				return false;
			}

			// Name is ignored, so two sources with the same Id but different names compare equal;
			// String.Equals compares ordinally and case-sensitively.
			return (String.Equals (Id, musicPlaylistSource.Id));
		}
		#endregion

		public override int GetHashCode ()
		{
			return (Id == null) ? 0 : Id.GetHashCode ();
		}

		#region IMusicPlaylistSource Members
		public string Id {
			get { return this[IdPropertyName]; }
			set { this[IdPropertyName] = value; }
		}

		public string Name {
			get { return this[NamePropertyName]; }
			set { this[NamePropertyName] = value; }
		}
		#endregion
	}
}
