/*
 * Wraps an ETS parameter instance found by name through Conn, optionally narrowed to one object
 * number. Its value is exposed so that text parameters are cut to their declared size when
 * written. UuidEtsObj pairs an identifier string with an EtsObj built from a communication object.
 */
using Knx.Ets.Sdk.Product;
using Knx.Ets.Sdk.Project;

namespace IxbeLia.Ets
{
    public class ParaInstRefTxtSize
    {       
        private Conn etsConnection;
        private string paraname;
        private uint objectNumber;

        public ParameterInstanceRef para { get; protected set; }  

        public ParaInstRefTxtSize(Conn EtsConnection, string paraname)
        {
            etsConnection = EtsConnection;
            this.paraname = paraname;            
            // If the lookup returns null, para stays null; Value then reads null and ignores
            // writes.
            para = etsConnection.GetParaByName(paraname);
        }

        public ParaInstRefTxtSize(Conn EtsConnection, string paraname, uint ObjectNumber)
        {
            etsConnection = EtsConnection;
            this.paraname = paraname;
            objectNumber = ObjectNumber;
            para = etsConnection.GetParaByName(paraname, ObjectNumber);
        }

        public object Value
        {
            get
            {
                object val = null;
                if (para != null)
                {
                    val = para.Value;
                }
                return val;
            }
            set
            {
                if (para != null)
                {
                    if (para.ParameterRef.Parameter.ParameterType is ParameterTypeText)
                    {
                        ParameterTypeText pt = (ParameterTypeText)para.ParameterRef.Parameter.ParameterType;
                        // The size is in bits, and the text is counted as one character per byte.
                        // SizeInBit 112 allows 14 characters, so a 20-character string keeps only
                        // its first 14. For text types the assigned value must be a string; other
                        // types pass the value through unchanged.
                        long len = pt.SizeInBit / 8;
                        string txt = (string)value;
                        if (txt.Length > len)
                            para.Value = txt.Substring(0, (int)len);
                        else
                            para.Value = txt;
                    }
                    else
                        para.Value = value;
                }
            }
        }
    }

    public class UuidEtsObj
    {
        public string Uuid;
        public EtsObj EtsObj;
        public UuidEtsObj(string uuid, ComObjectInstanceRef ComObj)
        {
            this.Uuid = uuid;
            this.EtsObj = new EtsObj(ComObj);
        }
    }
}
