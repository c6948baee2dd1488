/*
 * Holds one named, typed device parameter value and copies it between ETS and this object.
 * EtsParaBase keeps the name and a runtime type, which EtsPara<T> sets to typeof(T); both transfer
 * methods branch on that type. GetParaFromEts finds the parameter through Conn.GetParaByName, and
 * SetParaInEts writes through a ParaInstRefTxtSize built from the same name and object number. A
 * value is copied only when the parameter's current value has exactly the runtime type T;
 * otherwise FormatException is thrown.
 */
using System;

namespace IxbeLia.Ets.definitions
{
    public abstract class EtsParaBase
    {
        /// <summary>
        /// A prefix that is completed with the object number on lookup.
        /// </summary>
        public string Name;
        /// <summary>
        /// Chooses the type branch in both transfer methods.
        /// </summary>
        public Type Typ;

        public EtsParaBase(string Name)
        {
            this.Name = Name;
        }
    }

    public class EtsPara<T> : EtsParaBase
    {
        public T Value;

        public EtsPara(string Name)
            : base(Name)
        {
            Typ = typeof(T);
        }

        public void SetParaInEts(Conn EtsConnection, uint ObjectNumber)
        {
            var para = new ParaInstRefTxtSize(EtsConnection, Name, ObjectNumber);
            if (para != null)
            {
                if (Typ == typeof(string))
                {
                    // The cast goes through object because C# cannot cast EtsPara<T> straight to a
                    // closed type such as EtsPara<string>. The Typ check above guarantees the cast
                    // holds.
                    EtsPara<string> myPara = (EtsPara<string>)(object)this;
                    // The types must match exactly, so a stored int does not satisfy
                    // EtsPara<long>, and numbers are never converted.
                    if (para.Value.GetType() == Typ)
                        para.Value = myPara.Value;
                    else
                        throw new FormatException();
                }
                else if (Typ == typeof(long))
                {
                    EtsPara<long> myPara = (EtsPara<long>)(object)this;
                    if (para.Value.GetType() == Typ)
                        para.Value = myPara.Value;
                    else
                        throw new FormatException();
                }
                else if (Typ == typeof(ushort))
                {
                    EtsPara<ushort> myPara = (EtsPara<ushort>)(object)this;
                    if (para.Value.GetType() == Typ)
                        para.Value = myPara.Value;
                    else
                        throw new FormatException();
                }
                else if (Typ == typeof(uint))
                {
                    EtsPara<uint> myPara = (EtsPara<uint>)(object)this;
                    if (para.Value.GetType() == Typ)
                        para.Value = myPara.Value;
                    else
                        throw new FormatException();
                }
                else if (Typ == typeof(double))
                {
                    EtsPara<double> myPara = (EtsPara<double>)(object)this;
                    if (para.Value.GetType() == Typ)
                        para.Value = myPara.Value;
                    else
                        throw new FormatException();
                }
                else
                {
                    EtsPara<string> myPara = (object)this as EtsPara<string>;
                    if (para.Value.GetType() == Typ)
                        para.Value = myPara.Value;
                    else
                        throw new FormatException();
                }
            }
        }

        public void GetParaFromEts(Conn EtsConnection, uint ObjectNumber)
        {
            // If nothing is found, Value is left untouched.
            var para = EtsConnection.GetParaByName(Name, ObjectNumber);
            if (para != null)
            {
                if (Typ == typeof(string))
                {
                    EtsPara<string> myPara = (EtsPara<string>)(object)this;
                    if (para.Value.GetType() == Typ)
                        myPara.Value = (string)para.Value;
                    else
                        throw new FormatException();
                }
                else if (Typ == typeof(long))
                {
                    EtsPara<long> myPara = (EtsPara<long>)(object)this;
                    if (para.Value.GetType() == Typ)
                        myPara.Value = (long)para.Value;
                    else
                        throw new FormatException();
                }
                else if (Typ == typeof(uint))
                {
                    EtsPara<uint> myPara = (EtsPara<uint>)(object)this;
                    if (para.Value.GetType() == Typ)
                        myPara.Value = (uint)para.Value;
                    else
                        throw new FormatException();
                }
                else if (Typ == typeof(ushort))
                {
                    EtsPara<ushort> myPara = (EtsPara<ushort>)(object)this;
                    if (para.Value.GetType() == Typ)
                        myPara.Value = (ushort)para.Value;
                    else
                        throw new FormatException();
                }
                else if (Typ == typeof(double))
                {
                    EtsPara<double> myPara = (EtsPara<double>)(object)this;
                    if (para.Value.GetType() == Typ)
                        myPara.Value = (double)para.Value;
                    else
                        throw new FormatException();
                }
                else
                {
                    EtsPara<string> myPara = (object)this as EtsPara<string>;
                    if (para.Value.GetType() == Typ)
                        myPara.Value = (string)para.Value;
                    else
                        throw new FormatException();
                }
            }
        }
    }
}
