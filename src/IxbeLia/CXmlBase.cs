/*
 * Gives a class XML persistence through XmlSerializer for type T. Write serializes the current
 * instance to a path, and the static Read deserializes a T from a path, or returns a new T when
 * the file is missing. Both first call init, which stores the path and whether the file exists in
 * static fields. Those fields are shared by every instance of one closed generic type, so
 * FileExist reports the result of the most recent Read or Write, not anything about the instance.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace Tools
{
    //----------------------------------------------------
    [Serializable]
    public abstract class CXmlBase<T> where T : new()
    {
        //========================================================
        #region Write/Read

        public void Write(string f)
        {
            init(f);
            // The serializer is built for T while this is passed in, so the instance is expected
            // to be a T, as when a class derives from CXmlBase of itself.
            System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            System.IO.TextWriter w = new System.IO.StreamWriter(File_);
            writer.Serialize(w, this);
            w.Close();
        }
        //------------------------------------------
        // read
        //------------------------------------------
        public static T Read(string f)
        {
            init(f);
            T res;
            // The flag was set by init just above, so the existence check and the read happen as
            // two separate steps.
            if (bFileExist == true)
            {
                System.Xml.Serialization.XmlSerializer reader =
                     new System.Xml.Serialization.XmlSerializer(typeof(T));

                System.IO.TextReader r =
                        new System.IO.StreamReader(File_);

                res = (T)reader.Deserialize(r);
                r.Close();
            }
            else
            {
                // For a reference type default(T) is null, so a fresh T is built. For a value type
                // default(T) already equals new T(), so either branch gives the same empty value.
                res = default(T) == null ? new T() : default(T);
            }
            return res;
        }
        #endregion Read/Write
        //=========================================================

        #region private/protected

        static string File_;
        static bool bFileExist = false;
        private static void init(string f)
        {
            File_ = f;
            // Recomputed on every Read or Write, so FileExist changes with each call on any
            // instance of the same T.
            bFileExist = System.IO.File.Exists(File_);
        }
        #endregion private/protected
        //=========================================================

        #region public

        public bool FileExist
        {
            get
            {
                return bFileExist;
            }
        }
        #endregion public
    }
    //----------------------------------------------------
}
