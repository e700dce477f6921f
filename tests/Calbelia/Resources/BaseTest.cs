/*
 * Shared base for the resource test fixtures. It supplies byte-level equality checks for icons and
 * bitmaps, plus a tree of nested constant classes holding the keys, namespaces, file paths and
 * expected values that the fixtures assert against. Both comparison helpers encode their images
 * into fresh memory streams and pass the streams to one private routine, which compares lengths
 * and then bytes. Key strings under Id serve both the embedded and the content layouts. Embedded
 * and Content build fully qualified names by joining RootNameSpace, a dot and a resource name, and
 * Content builds its file paths once, at type initialization, by concatenating RootDir with a
 * relative path.
 */
#region Using Directives

using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

using Calbelia.Collections;
using NUnit.Framework;

#endregion

namespace Calbelia.Resources
{
    /// <summary>
    /// Fixtures derive from this class to reach the protected nested constant classes and the
    /// comparison helpers; it declares no setup or teardown of its own.
    /// </summary>
    public class BaseTest
    {
        #region Utility

        /// <summary>
        /// Returns true when the two icons serialize to identical bytes, so two distinct Icon
        /// instances loaded from the same data compare equal even though they are not the same
        /// object; each icon is written with Icon.Save into its own new stream.
        /// </summary>
        protected static bool CompareIcons(Icon icon1, Icon icon2)
        {
            MemoryStream stream1 = new MemoryStream();
            MemoryStream stream2 = new MemoryStream();
            icon1.Save(stream1);
            icon2.Save(stream2);
            // The streams are not rewound after Save; this works because MemoryStream.ToArray in
            // the comparer copies the whole buffer whatever the current position.
            return CompareMemoryStreams(stream1, stream2);
        }

        /// <summary>
        /// Both bitmaps are encoded as BMP whatever format they were loaded from, so the result
        /// depends on each image's BMP encoding rather than on its source file.
        /// </summary>
        protected static bool CompareBitmaps(Bitmap bitmap1, Bitmap bitmap2)
        {
            MemoryStream stream1 = new MemoryStream();
            MemoryStream stream2 = new MemoryStream();
            bitmap1.Save(stream1, ImageFormat.Bmp);
            bitmap2.Save(stream2, ImageFormat.Bmp);
            return CompareMemoryStreams(stream1, stream2);
        }

        /// <summary>
        /// Compares two streams by content: unequal lengths return false at once, and equal lengths
        /// are walked byte by byte until the first mismatch. For example, streams of length 4 that
        /// differ only at index 2 return false when i reaches 2, and two empty streams return true
        /// because the loop never runs.
        /// </summary>
        private static bool CompareMemoryStreams(MemoryStream s1, MemoryStream s2)
        {
            if (s1.Length != s2.Length)
            {
                return false;
            }
            // Convert memory streams to byte arrays
            byte[] b1 = s1.ToArray();
            byte[] b2 = s2.ToArray();
            // The length check above guarantees b2 is as long as b1, so indexing b2 within b1's
            // bounds cannot go out of range.
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i])
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Id

        /// <summary>
        /// The IDs should be the same in Resource.Content and Resource.Embedded
        /// </summary>
        public class Id
        {
            /// <summary>
            /// Short keys as the fixtures pass them to GetString and GetObject; Hello and Collision
            /// name string entries, and Collision exists in both Strings1 and Strings2 per the
            /// full-name lists below, while the rest name file resources by file name with
            /// extension.
            /// </summary>
            public const string Hello = "Hello";
            public const string Collision = "Collision";
            public const string Help = "Help.chm";
            public const string Bitmap = "Bitmap.bmp";
            public const string Icon = "Icon.ico";

            /// <summary>
            /// The same keys in different letter case; the fixtures use them to show that an
            /// exact-case lookup misses and a case-insensitive lookup hits.
            /// </summary>
            public class Wrong
            {
                public const string Hello = "HELLO";
                public const string Bitmap = "BITMAP.BMP";
                public const string Icon = "ICON.ICO";
            }

            /// <summary>
            /// Keys for files under the Files subdirectory, with the separator turned into a dot:
            /// Files.Help.chm corresponds to the relative path Files\Help.chm, which
            /// FilesResourceManagerTest expects GetString to resolve to a full path.
            /// </summary>
            public class Files
            {
                public const string Help = "Files.Help.chm";
                public const string Bitmap = "Files.Bitmap.bmp";
                public const string Icon = "Files.Icon.ico";

                /// <summary>
                /// Upper-case forms of the Files keys, for case-insensitive lookups.
                /// </summary>
                public class Wrong
                {
                    public const string Help = "FILES.HELP.CHM";
                    public const string Bitmap = "FILES.BITMAP.BMP";
                    public const string Icon = "FILES.ICON.ICO";
                }
            }
        }

        #endregion

        #region Resource.Embedded

        /// <summary>
        /// Expected names for resources embedded in the test assembly; a fully qualified name is
        /// RootNameSpace, a dot and the resource name.
        /// </summary>
        protected class Embedded
        {
            #region Name Spaces

            /// <summary>
            /// Content uses the same root namespace string, so the full-name sets of the two
            /// classes share the Strings1, Strings2, Graphics and Icon.ico entries.
            /// </summary>
            public const string RootNameSpace = "Calbelia.Core.Test.Source.Resources.Resource";
            public const string NameSpaceSuffix = "Resources.Resource";

            // Resource.Embedded
            //   |- Strings1.resx
            //   |- Strings2.resx
            //   |- Graphics.resx     - Icon.ico
            //                        - Bitmap.bmp
            //   |- Icon.ico
            //   |- Overlaod.Strings1 - Strings1.Hello
            //   |- Overlaod.Strings2 - Strings2.Collision

            #endregion

            #region Resource Keys

            public static readonly Assembly Assembly = Assembly.GetExecutingAssembly();

            /// <summary>
            /// Short keys reachable through the embedded resources; Content.AllKeys extends this
            /// list with the two Files keys.
            /// </summary>
            public static readonly StringSet AllKeys = new StringSet
                (
                    Id.Icon,
                    Id.Bitmap,
                    Id.Hello,
                    Id.Collision
                );

            /// <summary>
            /// Each entry is RootNameSpace + '.' + name, and adding a char to a string appends its
            /// text, so the first entry is Calbelia.Core.Test.Source.Resources.Resource.Icon.ico;
            /// entries from a .resx carry its base name as a prefix, as in Strings1.Hello and
            /// Graphics.Icon.ico.
            /// </summary>
            public static readonly StringSet AllKeysFullName = new StringSet
                (
                    RootNameSpace + '.' + Id.Icon,
                    RootNameSpace + '.' + Id.Bitmap,
                    RootNameSpace + '.' + "Strings1.Hello",
                    RootNameSpace + '.' + "Strings1.Collision",
                    RootNameSpace + '.' + "Strings2.Collision",
                    RootNameSpace + '.' + "Graphics.Icon.ico",
                    RootNameSpace + '.' + "Graphics.Bitmap.bmp"
                );

            /// <summary>
            /// The subset of AllKeysFullName that comes from Graphics.resx.
            /// </summary>
            public static readonly StringSet GraphicsKeysFullName = new StringSet
                (
                    RootNameSpace + '.' + "Graphics.Icon.ico",
                    RootNameSpace + '.' + "Graphics.Bitmap.bmp"
                );

            #endregion

            #region Overload

            /// <summary>
            /// Expected values for the Overload entries in the layout above: Suffix holds the
            /// Overload name part, Value holds the expected string for each key, and Fr holds the
            /// French Hello.
            /// </summary>
            public class Overload
            {
                #region Suffix

                public const string Suffix = "Overload";

                #endregion

                #region Resource.Overload.Strings1

                public class Strings1
                {
                    public class Value
                    {
                        public const string Hello = "Overload.Strings1.Hello";
                        public const string Collision = "Overload.Strings1.Collision";

                        public class Fr
                        {
                            public const string Hello = "Overload.Strings1.Bonjour";
                        }
                    }
                }

                #endregion

                #region Resource.Overload.Strings2

                public class Strings2
                {
                    public class Value
                    {
                        public const string Collision = "Overload.Strings2.Collision";
                    }
                }

                #endregion
            }

            #endregion
        }

        #endregion

        #region Resource.Content

        /// <summary>
        /// Expected names and paths for resources read from loose files beneath RootDir, including
        /// the fr and fr-CH culture folders and a Files subfolder; these are only strings, and
        /// building them touches no file. RootDir appends a segment that climbs two directories to
        /// the assembly directory value, and since plain concatenation inserts no separator, that
        /// value has to end in one.
        /// </summary>
        protected class Content
        {
            #region Name Spaces

            public const string RootNameSpace = "Calbelia.Core.Test.Source.Resources.Resource";
            public const string NameSpaceSuffix = "Resources.Resource";

            // Resource.Content
            //   |- Strings1.resx
            //   |- en-US\Strings1.resx
            //   |- fr\Strings1.resx
            //   |- fr-CH\Strings1.resx
            //
            //   |- Strings2.resx
            //   |- en-US\Strings2.resx
            //   |- fr\Strings2.resx
            //   |- fr-CH\Strings2.resx
            //
            //   |- Graphics.resx
            //   |- en-US\Graphics.resx
            //   |- fr\Graphics.resx
            //   |- fr-CH\Graphics.resx
            //
            //   |- Icon.ico
            //   |- Files\
            //        |- Icon.ico
            //        |- Help.chm
            //        |- Bitmap.bmp
            //
            //   |- fr\Files\
            //        |- Icon.ico
            //        |- Help.chm
            //        |- Bitmap.bmp
            //
            //   |- fr-CH\Files\
            //        |- Icon.ico
            //        |- Help.chm
            //        |- Bitmap.bmp
            //
            //   |- Overlaod.Strings1 - Strings1.Hello
            //   |- Overlaod.Strings2 - Strings2.Collision

            #endregion

            #region Directory/File Paths (Resource.Content)

            public static readonly string RootDir =
                Calbelia.Core.Environment.CurrentAssemblyDirectory + @"..\..\Source\Resources\Resource\";

            /// <summary>
            /// Simple name of the assembly containing this code, which is the test assembly, read
            /// once at type initialization.
            /// </summary>
            public static readonly string Name = Assembly.GetExecutingAssembly().GetName().Name;

            /// <summary>
            /// Relative paths beneath RootDir, with backslash separators, of the resx files and of
            /// the loose icon and help files in the content layout.
            /// </summary>
            public static readonly string[] RelPaths =
                {
                    "Strings1.resx",
                    "Strings2.resx",
                    "Graphics.resx",
                    "Icon.ico",
                    @"Files\Icon.ico",
                    @"Files\Help.chm",
                };

            /// <summary>
            /// The list handed to FilesResourceManager and FilesResourceSet by the fixtures: three
            /// files at the root and three under Files. A root file's key is its name (Help.chm),
            /// and a Files entry's key swaps the backslash for a dot (Files.Help.chm); culture
            /// folders are not listed, yet the culture tests expect the fr and fr-CH copies to be
            /// found.
            /// </summary>
            public static readonly string[] FilesRelPaths =
                {
                    "Help.chm",
                    "Bitmap.bmp",
                    "Icon.ico",
                    @"Files\Help.chm",
                    @"Files\Bitmap.bmp",
                    @"Files\Icon.ico",
                };

            #endregion

            #region Resource Keys

            /// <summary>
            /// The embedded key list plus the two dotted Files keys.
            /// </summary>
            public static readonly StringSet AllKeys = new StringSet
                (
                    Id.Icon,
                    Id.Bitmap,
                    Id.Hello,
                    Id.Collision,
                    Id.Files.Icon,
                    Id.Files.Help
                );

            /// <summary>
            /// Full names for every content entry, RootNameSpace joined by a dot to the resource
            /// name; Files entries use the dotted form, so Files\Icon.ico appears as
            /// Files.Icon.ico.
            /// </summary>
            public static readonly StringSet AllKeysFullName = new StringSet
                (
                    RootNameSpace + '.' + "Strings1.Hello",
                    RootNameSpace + '.' + "Strings1.Collision",
                    RootNameSpace + '.' + "Strings2.Collision",
                    RootNameSpace + '.' + "Graphics.Icon.ico",
                    RootNameSpace + '.' + "Graphics.Bitmap.bmp",
                    RootNameSpace + '.' + "Icon.ico",
                    RootNameSpace + '.' + "Files.Icon.ico",
                    RootNameSpace + '.' + "Files.Help.chm"
                );

            /// <summary>
            /// The same two Graphics.resx names as Embedded.GraphicsKeysFullName.
            /// </summary>
            public static readonly StringSet GraphicsKeysFullName = new StringSet
                (
                    RootNameSpace + '.' + "Graphics.Icon.ico",
                    RootNameSpace + '.' + "Graphics.Bitmap.bmp"
                );

            #endregion

            #region Relative Path

            /// <summary>
            /// Expected relative paths of the root-level files, matching the first three
            /// FilesRelPaths entries.
            /// </summary>
            public class RelPath
            {
                #region Expected

                public const string Help = @"Help.chm";
                public const string Bitmap = @"Bitmap.bmp";
                public const string Icon = @"Icon.ico";

                #endregion
            }

            #endregion

            #region Path

            /// <summary>
            /// Expected absolute paths, each being RootDir followed by the relative path;
            /// FilesResourceManagerTest compares GetString of Help.chm against Help.
            /// </summary>
            public class Path
            {
                #region Expected

                public static readonly string Help = RootDir + RelPath.Help;
                public static readonly string Bitmap = RootDir + RelPath.Bitmap;
                public static readonly string Icon = RootDir + RelPath.Icon;

                #endregion
            }

            #endregion

            #region Files (Resource.Content.Files)

            public class Files
            {
                #region Relative Path

                public class RelPath
                {
                    public const string Help = @"Files\Help.chm";
                    public const string Bitmap = @"Files\Bitmap.bmp";
                    public const string Icon = @"Files\Icon.ico";
                }

                #endregion

                #region Path

                /// <summary>
                /// Inside this class the name RelPath binds to Files.RelPath, the nearest enclosing
                /// declaration, and not to Content.RelPath, so these paths include the Files
                /// folder, for example RootDir followed by Files\Help.chm.
                /// </summary>
                public class Path
                {
                    public static readonly string Help = RootDir + RelPath.Help;
                    public static readonly string Bitmap = RootDir + RelPath.Bitmap;
                    public static readonly string Icon = RootDir + RelPath.Icon;
                }

                #endregion
            }

            #endregion

            #region Fr-CH (Resource.Content.FrCh)

            /// <summary>
            /// Expected paths of the fr-CH copies of the Files entries; GetStringSpecifyCulture
            /// expects the fr-CH culture to resolve Files.Help.chm to Help here.
            /// </summary>
            public class FrCh
            {
                #region Files

                public class Files
                {
                    #region Relative Path

                    public class RelPath
                    {
                        public const string Help = @"fr-CH\Files\Help.chm";
                        public const string Bitmap = @"fr-CH\Files\Bitmap.bmp";
                        public const string Icon = @"fr-CH\Files\Icon.ico";
                    }

                    #endregion

                    #region Path

                    /// <summary>
                    /// RelPath here binds to FrCh.Files.RelPath, so each path carries the
                    /// fr-CH\Files prefix.
                    /// </summary>
                    public class Path
                    {
                        public static readonly string Help = RootDir + RelPath.Help;
                        public static readonly string Bitmap = RootDir + RelPath.Bitmap;
                        public static readonly string Icon = RootDir + RelPath.Icon;
                    }

                    #endregion
                }

                #endregion
            }

            #endregion

            #region Fr (Resource.Content.Fr)

            /// <summary>
            /// Expected paths of the neutral fr copies; the culture test expects fr-FR, which has
            /// no folder of its own in the layout, to resolve to these.
            /// </summary>
            public class Fr
            {
                #region Files

                public class Files
                {
                    #region Relative Path

                    public class RelPath
                    {
                        public const string Help = @"fr\Files\Help.chm";
                        public const string Bitmap = @"fr\Files\Bitmap.bmp";
                        public const string Icon = @"fr\Files\Icon.ico";
                    }

                    #endregion

                    #region Path

                    /// <summary>
                    /// RelPath here binds to Fr.Files.RelPath, giving the fr\Files prefix.
                    /// </summary>
                    public class Path
                    {
                        public static readonly string Help = RootDir + RelPath.Help;
                        public static readonly string Bitmap = RootDir + RelPath.Bitmap;
                        public static readonly string Icon = RootDir + RelPath.Icon;
                    }

                    #endregion
                }

                #endregion
            }

            #endregion

            #region Overload

            /// <summary>
            /// Content keeps only the Overload suffix and defines no expected values for it.
            /// </summary>
            public class Overload
            {
                public const string Suffix = "Overload";
            }

            #endregion
        }

        #endregion

        #region Graphics

        /// <summary>
        /// Within BaseTest and its derived fixtures, the simple name Graphics refers to this nested
        /// class and not to System.Drawing.Graphics, because nested types are found before types
        /// imported by using directives.
        /// </summary>
        protected class Graphics
        {
            #region Name Spaces

            /// <summary>
            /// Namespace argument passed with Id.Icon to IResourceTable.GetObject in the thread
            /// tests.
            /// </summary>
            public const string NameSpaceSuffix = "Resource.Graphics";

            #endregion
        }

        #endregion

        #region Strings1

        /// <summary>
        /// Expected values for Strings1.resx, read by the ResXResourceManager fixture.
        /// </summary>
        protected class Strings1
        {
            #region Name Spaces

            public const string BaseName = "Strings1";
            /// <summary>
            /// Built from BaseName at compile time, so it is Resource.Strings1, and changing
            /// BaseName changes both.
            /// </summary>
            public const string NameSpaceSuffix = "Resource." + BaseName;

            #endregion

            #region Id.Value

            public class Value
            {
                /// <summary>
                /// Expected default-culture text of the Hello key; Collision also exists in
                /// Strings2 with different text.
                /// </summary>
                public const string Hello = "Strings1.Hello";
                public const string Collision = "Strings1.Collision";

                /// <summary>
                /// Expected Hello text for French cultures; the fixture reaches it through fr-CH.
                /// </summary>
                public class Fr
                {
                    public const string Hello = "Strings1.Bonjour";
                }

                /// <summary>
                /// Expected Hello values of the Overload variant, in default and French forms.
                /// </summary>
                public class Overload
                {
                    public const string Hello = "Strings1.Overload.Hello";

                    public class Fr
                    {
                        public const string Hello = "Strings1.Overload.Bonjour";
                    }
                }
            }

            #endregion
        }

        #endregion

        #region Strings2

        /// <summary>
        /// Expected values for Strings2.resx; only Collision is defined, and its text differs from
        /// the Strings1 entry with the same key.
        /// </summary>
        protected class Strings2
        {
            #region Name Spaces

            public const string NameSpaceSuffix = "Resource.Strings2";

            #endregion

            #region Id.Value

            public class Value
            {
                public const string Collision = "Strings2.Collision";
            }

            #endregion
        }

        #endregion
    }
}
