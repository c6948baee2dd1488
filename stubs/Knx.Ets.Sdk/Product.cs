// Stand-in for the ETS SDK: the parameters of a device's application program.
using System;

namespace Knx.Ets.Sdk.Product
{
    /// <summary>
    /// ValueType: the CLR type in which a parameter instance of this type holds its value
    /// (string for text, uint for enumerations, long for numbers, double for floats).
    /// </summary>
    public class ParameterType
    {
        public Type ValueType { get; private set; }

        public ParameterType(Type ValueType)
        {
            this.ValueType = ValueType;
        }
    }

    public class ParameterTypeText : ParameterType
    {
        public long SizeInBit { get; private set; }

        public ParameterTypeText(long SizeInBit)
            : base(typeof(string))
        {
            this.SizeInBit = SizeInBit;
        }
    }

    public class Parameter
    {
        public ParameterType ParameterType { get; private set; }

        public Parameter(ParameterType ParameterType)
        {
            this.ParameterType = ParameterType;
        }
    }

    public class ParameterRef
    {
        public string Name { get; private set; }
        public string Text { get; private set; }
        public Parameter Parameter { get; private set; }

        public ParameterRef(string Name, string Text, Parameter Parameter)
        {
            this.Name = Name;
            this.Text = Text;
            this.Parameter = Parameter;
        }
    }
}
