/*
 * Represents an album as a title and artist pair stored as named entries in the ItemBase indexer.
 * Both setters share one rule: when ContainsInfo holds for the current value but not for the
 * incoming one, the current value is kept; otherwise NewInfo decides what is stored, with the
 * unknown-value resource as its default. Equality needs both title and artist present and equal.
 * Hashing uses only the title, which equal albums always share.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using System;

    using Calbelia.StreamPoint.Source.Core;

    #endregion Using directives

    public class MusicAlbum : ItemBase, IMusicAlbum
    {
        #region Construction

        /// <summary>
        /// Starts with the unknown-album and unknown-artist resources, passed through the same
        /// setters as any other value.
        /// </summary>
        public MusicAlbum() :
            this(Resources.UnknownAlbum, Resources.UnknownArtist)
        {
        }

        //-----------------------------------------------------------------

        public MusicAlbum(string album, string artist)
        {
            Album  = album;
            Artist = artist;
        }

        #endregion Construction

        #region Object overrides

        public override string ToString()
        {
            return string.Format("[{0}: Album={1}, Artist={2}",
                                 GetType().Name,
                                 Album,
                                 Artist);
        }
        public override bool Equals(object obj)
        {
            // Any IMusicAlbum implementation can match; a non-album object becomes null and
            // compares unequal.
            return Equals(obj as IMusicAlbum);
        }

        //-----------------------------------------------------------------

        public bool Equals(IMusicAlbum album)
        {
            if (ReferenceEquals(album, null))
            {
                return false;
            }

            // A null title on either side makes the albums unequal, even when both are null;
            // otherwise titles compare with case-sensitive string equality.
            if (ReferenceEquals(Album, null)       ||
                ReferenceEquals(album.Album, null) ||
                !Album.Equals(album.Album))
            {
                return false;
            }

            if (ReferenceEquals(Artist, null)       ||
                ReferenceEquals(album.Artist, null) ||
                !Artist.Equals(album.Artist))
            {
                return false;
            }

            return true;
        }

        //-----------------------------------------------------------------

        public override int GetHashCode()
        {
            // Follows the album equality above.
            return Album == null ? 0 : Album.GetHashCode();
        }

        #endregion Object overrides

        #region ICloneable Interface

        object ICloneable.Clone()
        {
            // The copy is built from Album and Artist alone, through the constructor, so its
            // values pass the setter rule again.
            return new MusicAlbum(Album, Artist);
        }

        //-----------------------------------------------------------------

        public IMusicAlbum Clone()
        {
            return (this as ICloneable).Clone() as IMusicAlbum;
        }

        #endregion ICloneable Interface

        #region IAlbum Interface

        public string Album
        {
            get { return this["Album"]; }

            set
            {
                // Once ContainsInfo accepts the stored title, a later value it rejects cannot
                // overwrite it, while any value it accepts replaces the stored one.
                this["Album"] = ContainsInfo(Album, Resources.UnknownAlbum) &&
                                       !ContainsInfo(value, Resources.UnknownAlbum)
                                           ? Album
                                           : NewInfo(value, Resources.UnknownAlbum);
            }
        }

        //-----------------------------------------------------------------

        public string Artist
        {
            get { return this["Artist"]; }

            set
            {
                this["Artist"] = ContainsInfo(Artist, Resources.UnknownArtist) &&
                                        !ContainsInfo(value, Resources.UnknownArtist)
                                            ? Artist
                                            : NewInfo(value, Resources.UnknownArtist);
            }
        }

        #endregion IAlbum Interface
    }
}
