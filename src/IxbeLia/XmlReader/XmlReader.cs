/*
 * Classes that mirror the structure of an exported XML document so XmlSerializer can map it field
 * by field. The root type derives from CXmlBase of itself, so CODESYS_ETS_Export.Read(path) yields
 * the whole tree: one MetaData and a list of CommunicationObject entries, each holding a
 * DataPointType. All leaf values stay strings exactly as they appear in the XML, and nothing here
 * converts them to numbers or to the KNX enums.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml; 
using Tools;

namespace IxbeLia.XmlReader
{
	#region ETS SRC

	/// <summary>
	/// The root element name must match for deserialization to accept the document.
	/// </summary>
	[XmlRootAttribute("CODESYS_ETS_Export")]
	[Serializable]
	public class CODESYS_ETS_Export : CXmlBase<CODESYS_ETS_Export>
	{
		[XmlElement("MetaData", typeof(MetaData))]
		public MetaData MetaData_;

		/// <summary>
		/// Without an XmlArray wrapper, the CommunicationObject elements sit directly under the
		/// root, one list entry each.
		/// </summary>
		[XmlElement("CommunicationObject", typeof(CommunicationObject))]
		public List<CommunicationObject> CommunicationObject_List;

	}

    /// <summary>
    /// 
    /// <?xml version="1.0" encoding="utf-8"?>
	///	<CODESYS_ETS_Export xmlns:xsd = "http://www.w3.org/2001/XMLSchema" xmlns:xsi = "http://www.w3.org/2001/XMLSchema-instance">
	///		<MetaData>
	///			<DateTime>2019-01-29T17:17:06.4856542+01:00</DateTime>
	///			<Description></Description>
	///			<Identification></Identification>
	///			<Name>IxmebexBasisaktor_08fach_OneBitDimming</Name>
	///			<Version>V01.00.39</Version>
	///		</MetaData>
    /// 
    /// </summary>
	
	public class MetaData
	{
		public string DateTime;
		public string Description;
		public string Identification;
		public string Name;

		/// <summary>
		/// Private fields are not serialized, so only Version round-trips through the XML.
		/// </summary>
		private string Version_;
		/// <summary>
		/// Setting Version, as the serializer does on read, also fills VersionTxt_.
		/// </summary>
		public string Version { get { return Version_; } set { Version_ = value; VersionTxt_ = value; } }

		private string VersionTxt_;
		/// <summary>
		/// Getter-only, so XmlSerializer skips it and it never appears in written XML.
		/// </summary>
		public string VersionTxt { get { return VersionTxt_; } }
		
	}

    /// <summary>
    ///
    /// <Datapoint_Management>
	///
	///   <CommunicationObject>
	///     <ChannelNumber>0</ChannelNumber>
	///     <DataPointType>
	///        <Type>1</Type>
	///        <SubType>1</SubType>
	///     </DataPointType>
	///     <Direction>Input</Direction>
	///     <Identifier>COMOBJ_aCommunicationObjectWitch[0]</Identifier>
	///     <Name CreationType="GROUP_ADDRESS">ID_0</Name>
	///     <ObjectFunction>ChangeUserLevelRequest</ObjectFunction>
	///   </CommunicationObject>
	///
	///
	///   <CommunicationObject>
	///	    <ChannelNumber>66</ChannelNumber>
	///     <DataPointType>
	///	       <Type>5</Type>
	///	       <SubType>1</SubType>
	///     </DataPointType>
	///	    <Direction>Output</Direction>
	///	    <Identifier>COMOBJ_aCommunicationObjectWitch[66]</Identifier>
	///	    <Name CreationType="GROUP_ADDRESS">ID_66</Name>
	///	    <ObjectFunction>DPT5_ValueNormalized_0..255_1</ObjectFunction>
	///   </CommunicationObject>
    ///
    /// </Datapoint_Management>
    /// 
    /// </summary>
	
	public class DataPointType
	{
		/// <summary>
		/// Kept as text, e.g. "5" and "1" for the second sample object.
		/// </summary>
		public string Type;
		public string SubType;
	}
	public class CommunicationObject
	{
		public string ChannelNumber;
		public DataPointType DataPointType;
		public string Direction;
		public string Identifier;
		/// <summary>
		/// Receives the element text such as "ID_0", and the CreationType attribute in the sample
		/// has no matching member here.
		/// </summary>
		public string Name;
		public string ObjectFunction;
	}
	#endregion ETS SRC
}
