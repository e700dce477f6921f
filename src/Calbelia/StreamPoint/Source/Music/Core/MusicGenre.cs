/*
 * Represents a genre as a single name kept under the Genre entry of the ItemBase indexer,
 * defaulting to the unknown-genre resource. The setter keeps the stored name when ContainsInfo
 * holds for it but not for the new value, and otherwise stores NewInfo's result. Equality and
 * hashing both follow that name.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using Calbelia.StreamPoint.Source.Core;

    #endregion Using directives

    public class MusicGenre : ItemBase, IMusicGenre
    {
        #region Construction

        /// <summary>
        /// Goes through the setter with the unknown-genre resource.
        /// </summary>
        public MusicGenre() :
            this(Resources.UnknownGenre)
        {
        }

        //------------------------------------------------------------

        public MusicGenre(string genre)
        {
            Genre = genre;
        }

        #endregion Construction

        #region Object overrides

        public override string ToString()
        {
            return string.Format("[{0}: Genre={1}",
                                 GetType().Name,
                                 Genre);
        }

        //-----------------------------------------------------------------

        public override bool Equals(object obj)
        {
            // Any IMusicGenre implementation can match; other objects become null and compare
            // unequal.
            return Equals(obj as IMusicGenre);
        }

        //-----------------------------------------------------------------

        public bool Equals(IMusicGenre genre)
        {
            if (ReferenceEquals(genre, null))
            {
                return false;
            }

            // A null name on either side gives unequal, even for two nulls; otherwise names
            // compare case-sensitively.
            if (ReferenceEquals(Genre, null) ||
                ReferenceEquals(genre.Genre, null) ||
                !Genre.Equals(genre.Genre))
            {
                return false;
            }
            return true;
        }

        //-----------------------------------------------------------------

        public override int GetHashCode()
        {
            // Follows the genre equality above.
            return Genre == null ? 0 : Genre.GetHashCode();
        }

        #endregion Object overrides

        #region IGenre Interface

        public string Genre
        {
            get { return this["Genre"]; }

            set
            {
                // A name ContainsInfo accepts cannot be replaced by one it rejects.
                this["Genre"] = ContainsInfo(Genre, Resources.UnknownGenre) &&
                                       !ContainsInfo(value, Resources.UnknownGenre)
                                           ? Genre
                                           : NewInfo(value, Resources.UnknownGenre);
            }
        }

        #endregion IGenre Interface
    }
}
