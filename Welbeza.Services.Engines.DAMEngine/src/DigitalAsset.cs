using System;
using System.Xml;
using Welbeza.Diagnostic;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.DAMEngine
{
    /// <summary>
    /// Creates the digital assets the Cataloger catalogues: the asset with its section
    /// (SECTION_DIGITALASSET) and its content revision with the renditions and their files.
    /// </summary>
    public class DigitalAsset : ALBaseEngine
    {
        public DigitalAsset(ulong SessionID, ulong UserID, String Language, String TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {
        }

        /// <summary>
        /// Stores the DIGITALASSET of DigitalAssetXML and hands it back as stored, with its
        /// DIGITALASSETID and the IDs of its content revision and renditions. With versioning, an
        /// asset of the same NAME that the section already holds (not deleted) is given the new
        /// content revision instead of a second asset being made. Returns null or error XML.
        /// </summary>
        public string CreateDigitalAsset(bool EnableVersioning, ref string DigitalAssetXML)
        {
            ALEngineError ALEngineErrorObj = new ALEngineError();
            string ErrorXML = null;
            string Method = "CREATEDATA";
            try
            {
                XmlDocument AssetDoc = new XmlDocument();
                AssetDoc.XmlResolver = null;
                AssetDoc.LoadXml(DigitalAssetXML);
                XmlNode AssetNode = AssetDoc.DocumentElement;

                string ExistingAssetID = null;
                if (EnableVersioning && AssetNode.SelectSingleNode("DIGITALASSETID") == null && AssetNode.SelectSingleNode("NAME") != null && AssetNode.SelectSingleNode("SECTION_DIGITALASSET") != null)
                {
                    ErrorXML = FindAssetInSection(AssetNode.SelectSingleNode("NAME").InnerText, AssetNode.SelectSingleNode("SECTION_DIGITALASSET").InnerText, ref ExistingAssetID);
                    if (ErrorXML != null)
                    {
                        ALEngineErrorObj.AppendError("DAMENGINE_DIGITALASSET_CREATEDIGITALASSETFAILED", GetType().ToString(), "CreateDigitalAsset", null, ErrorXML);
                        return ALEngineErrorObj.ErrorCollectionXML;
                    }
                }
                if (ExistingAssetID != null)
                {
                    // A new revision of the asset: only its content revision is added.
                    XmlNode NameNode = AssetNode.SelectSingleNode("NAME");
                    XmlNode RevisionNode = AssetNode.SelectSingleNode("DIGITALASSET_CONTENTREVISION");
                    AssetNode.RemoveAll();
                    AssetNode.AppendChild(AssetDoc.CreateElement("DIGITALASSETID")).InnerText = ExistingAssetID;
                    AssetNode.AppendChild(NameNode);
                    if (RevisionNode != null)
                    {
                        AssetNode.AppendChild(RevisionNode);
                    }
                    Method = "UPDATEDATA";
                }

                OperationQueue QueueObj = new OperationQueue(true);
                Operation OperObj = new Operation("ENTITY", Method);
                OperObj.AddParameter("INPUTXML", AssetNode.OuterXml);
                QueueObj.AddOperation(OperObj);
                string OperationXML = QueueObj.Xml;

                ErrorXML = new OMInterface(UserID, Language, TenantName).Execute(ref OperationXML);
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("DAMENGINE_DIGITALASSET_CREATEDIGITALASSETFAILED", GetType().ToString(), "CreateDigitalAsset", null, ErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                DigitalAssetXML = CommonFunctions.processReturnXML(OperationXML, Method);
                return null;
            }
            catch (Exception ex)
            {
                ExceptionTracing.LogError(TenantName, ALEngineError.PrepareExceptionXML(ex));
                ALEngineErrorObj.AppendError("DAMENGINE_DIGITALASSET_CREATEDIGITALASSETFAILED", GetType().ToString(), "CreateDigitalAsset", ex, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }
        }

        /// <summary>
        /// The ID of the asset named AssetName that the section holds and that is not marked as
        /// deleted; null when there is none.
        /// </summary>
        private string FindAssetInSection(string AssetName, string SectionID, ref string DigitalAssetID)
        {
            string SearchXML = String.Format(@"<SEARCH><TARGETOBJECT>DIGITALASSET</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                <SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}'/><TARGETENTITY><FILTERLIST><FILTERCOMBINATION>1 AND 2 AND 3</FILTERCOMBINATION>
                <FILTER><FILTERID>1</FILTERID><EXPRESSION>NAME</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>{3}</EXPRESSIONVALUE><ISCASESENSITIVE>True</ISCASESENSITIVE></FILTER>
                <FILTER><FILTERID>2</FILTERID><EXPRESSION>MARKEDASDELETED</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>0</EXPRESSIONVALUE></FILTER>
                <FILTER><FILTERID>3</FILTERID><EXPRESSION>SECTIONID</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>{4}</EXPRESSIONVALUE><RELATIONSHIPNAME>SECTION_DIGITALASSET</RELATIONSHIPNAME></FILTER>
                </FILTERLIST><SELECTLIST><EXPRESSION><FIELDNAME>DIGITALASSETID</FIELDNAME><ALIAS>DIGITALASSETID</ALIAS></EXPRESSION></SELECTLIST>
                <RELATIONSHIP NAME='SECTION_DIGITALASSET'><SELECTLIST><EXPRESSION><FIELDNAME>SECTIONID</FIELDNAME><ALIAS>SECTIONID</ALIAS></EXPRESSION></SELECTLIST></RELATIONSHIP></TARGETENTITY></SEARCH>",
                UserID, TenantName, Language, System.Security.SecurityElement.Escape(AssetName), SectionID);
            string AssetsXML = null;
            string ErrorXML = new OMInterface(UserID, Language, TenantName).GetHierarchialData(SearchXML, ref AssetsXML);
            if (ErrorXML == null && !String.IsNullOrEmpty(AssetsXML))
            {
                XmlDocument AssetsDoc = new XmlDocument();
                AssetsDoc.LoadXml(AssetsXML);
                XmlNode IDNode = AssetsDoc.SelectSingleNode("//DIGITALASSET/DIGITALASSETID");
                DigitalAssetID = IDNode == null ? null : IDNode.InnerText;
            }
            return ErrorXML;
        }
    }
}
