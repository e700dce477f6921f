/*
 * Represents an artist as a single name stored under the Artist entry of the ItemBase indexer. The
 * setter keeps the stored name when ContainsInfo holds for it but not for the new value; otherwise
 * it stores what NewInfo returns, with the unknown-artist resource as default. Equals and
 * GetHashCode both rest on that name.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using Calbelia.StreamPoint.Source.Core;

    #endregion Using directives

    public class MusicArtist : ItemBase, IMusicArtist
    {
        #region Construction

        /// <summary>
        /// Private, so only code inside this class can create an artist without a name; it starts
        /// from the unknown-artist resource.
        /// </summary>
        private MusicArtist() :
            this(Resources.UnknownArtist)
        {
        }

        //------------------------------------------------------------

        public MusicArtist(string artist)
        {
            Artist = artist;
        }

        #endregion Construction

        #region Object overrides

        public override string ToString()
        {
            return string.Format("[{0}: Artist={1}",
                                 GetType().Name,
                                 Artist);
        }

        //-----------------------------------------------------------------

        public override bool Equals(object obj)
        {
            return Equals(obj as IMusicArtist);
        }

        //-----------------------------------------------------------------

        public bool Equals(IMusicArtist artist)
        {
            if (ReferenceEquals(artist, null))
            {
                return false;
            }

            // Null on either side means unequal, even null against null; otherwise names compare
            // case-sensitively.
            if (ReferenceEquals(Artist, null) ||
                ReferenceEquals(artist.Artist, null) ||
                !Artist.Equals(artist.Artist))
            {
                return false;
            }

            return true;
        }

        //-----------------------------------------------------------------

        public override int GetHashCode()
        {
            // Follows the artist equality above.
            return Artist == null ? 0 : Artist.GetHashCode();
        }

        #endregion Object overrides

        #region IArtist Interface

        public string Artist
        {
            get { return this["Artist"]; }

            set
            {
                // Once ContainsInfo accepts the stored name, a value it rejects is ignored.
                this["Artist"] = ContainsInfo(Artist, Resources.UnknownArtist) &&
                                        !ContainsInfo(value, Resources.UnknownArtist)
                                            ? Artist
                                            : NewInfo(value, Resources.UnknownArtist);
            }
        }

        #endregion IArtist Interface
    }
}
