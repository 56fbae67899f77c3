/*
 * Reads authorization records for objects and deletes them by access rule, rule clause, accessor
 * or object, all through the shared OMDataManager.DataProvider. Each query written here adds
 * equality clauses to the provider and then calls a read or delete on ALOM_AUTHORIZATION or
 * ALOM_ACCESSRULECLAUSES. Results come back as XML strings that are parsed with XmlDocument. The
 * revoke methods own a transaction only when they create the data manager themselves: they then
 * commit on success and roll back in finally when a step failed, while nested calls on an existing
 * manager leave both to the outer caller. Errors are returned as OMError values, with null meaning
 * success.
 */
using System;
using System.Xml;
using Welbeza.Diagnostic ;
using Welbeza.DataAccessLayer ;
using System.Text;

namespace Welbeza.ObjectManager.AccessControl
{
	/// <summary>
	/// This class is used for authorizing the operations on objects.
	/// </summary>
	internal partial class Authorization:ObjectManagerBase
	{
		/// <summary>
		/// This method is used to read the priviege for the given accessor
		/// </summary>
		/// <param name="AccessorID">Accessor ID</param>
		/// <param name="AccessorType">Accessor Type</param>
		/// <param name="ObjectID">Object ID</param>
		/// <param name="ObjectType">Object Type</param>
		/// <param name="OutputXML">O/p XML:String</param>
		/// <returns>On success null else OMError Object</returns>
		public OMError ReadObjectPrivilege(ulong AccessorID,String AccessorType,ulong ObjectID,string ObjectType ,ref String OutputXML)
		{
			OMError Error = null;
			bool AccessorValid = false;
			try
			{
				// IsAccessorValid reports failures through its return value and the outcome
				// through AccessorValid. When the accessor is not valid and no error comes back,
				// the method skips the read, returns null and leaves OutputXML as it was passed
				// in.
				Error = IsAccessorValid(AccessorID,AccessorType,ref AccessorValid);
				if(Error != null)
				{
					return Error;
				}
				else if(AccessorValid)
				{

					// The three clauses are added to the shared data provider in order before
					// ReadRecord runs; the first two carry And and the last carries None. Each
					// step runs only if the one before it returned no error, and the first error
					// reached is the one returned.
					Error =  OMDataManager.DataProvider.AddClause("OBJECTID",OMFieldDataType.Num ,OMOperator.Equal ,ObjectID.ToString(),OMConjunction.And);
					if(Error == null)
					{

						Error =  OMDataManager.DataProvider.AddClause("OBJECTTYPE",OMFieldDataType.Str   ,OMOperator.Equal ,ObjectType,OMConjunction.And);
						if(Error == null)
						{

							Error =  OMDataManager.DataProvider.AddClause("ACCESSORID",OMFieldDataType.Num ,OMOperator.Equal ,AccessorID.ToString (),OMConjunction.None);
							if(Error == null)
							{
								Error = OMDataManager.DataProvider.ReadRecord("AUTHORIZATION","ALOM_AUTHORIZATION",null,ref OutputXML );
								if(Error != null)
								{
									return Error;
								}
							}
						}
					}
				}
				return Error;
			}
			catch (Exception exe)
			{
				// Any exception, whether from validation, clause building or the read, is mapped
				// to a NO_SUCH_OBJECT error that wraps the exception.
				Error = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Record not found", OMErrorObjectType.Object,"AUTHORIZATION",OMErrorType.Exception,exe, "Exception in Method: public OMError ReadObjectPrivilege(ulong AccessorID, String AccessorType, ulong ObjectID,ref String OutputXML)");
				return Error;
			}
		}


		/// <summary>
		/// This method is used to return the privilege details for all the Users & Groups authorized for the object(s)
		/// </summary>
		/// <param name="InputXML">(ObjectIDList(ObjectID))</param>
		/// <param name="OutputXML">OutputXML:ref String param</param> 
		/// <returns>On success null else OMError Object</returns>
		public OMError ReadAllPrivilege(String InputXML, ref String OutputXML) 
		{
			OMError Error = null ;
			XmlDocument inputXMLDoc = null;
			XmlDocument outputXMLDoc = null;
			XmlDocument tempdoc = null;
			XmlNode ObjNode = null;
			XmlNodeList ObjList = null;
			XmlNode TempNode = null;
			XmlNode objectnode = null;
			XmlNode authorization = null;
			XmlNode accessType = null;
			XmlNode user = null;
			XmlNode group = null;
			XmlNode userNode = null;
			XmlNode userIdNode = null;
			XmlNode groupNode = null;
			XmlNode groupIdNode = null;
			XmlNode privilegeNode = null;
			XmlNode objid = null;
			XmlNode everyonenode = null;
			XmlNodeList nodeListUser = null;
			XmlNodeList nodeListGroup = null;
			XmlNodeList nodeListEvery = null;
			XmlNodeList authNodeList = null;
			string id = null;
			string privilege=null;

			try 
			{
				//Create the data manager instance, if needed
				if(OMDataManager == null)
				{ 
					// The data manager is created only when none exists, and this read method
					// neither commits nor rolls back.
					OMDataManager = new DataManager(this.TenantName);
				}

				inputXMLDoc = new XmlDocument(); 
				inputXMLDoc.LoadXml(InputXML);
				// Only OBJECTID children of a root OBJECTIDLIST element are read. With no such
				// root or no children, OutputXML stays as it was passed in and null is returned.
				TempNode = inputXMLDoc.SelectSingleNode("OBJECTIDLIST");

				if(TempNode!=null)
					ObjList = TempNode.SelectNodes("OBJECTID");

				if(ObjList!=null && ObjList.Count>0)
				{
					// Output elements are built in tempdoc under an OBJECTLISTID root. For
					// example, an input holding OBJECTID 5, whose rows are USER 10 with privilege
					// READ and authorization 100 plus EVERYONE with VIEW and 101, yields OBJECT
					// with ID 5, a USERLIST holding USER (USERID 10, PRIVILEGE READ,
					// AUTHORIZATIONID 100), and an EVERYONE element holding PRIVILEGE VIEW and
					// AUTHORIZATIONID 101.
					tempdoc = new XmlDocument();
					ObjNode = tempdoc.CreateElement("OBJECTLISTID");
					foreach(XmlNode Id in ObjList)
					{
						// Per-object state is cleared so that an empty read for this object cannot
						// leave the previous object's privilege text or EVERYONE element in use.
						privilege = null;
						everyonenode = null;
						TempNode=null;

						objectnode = tempdoc.CreateElement("OBJECT");
						objid = tempdoc.CreateElement("ID");
						objid.InnerText = Id.InnerText;
						objectnode.AppendChild(objid);

						id = Id.InnerText;
						// A single clause with conjunction None restricts the following
						// ReadAllRecord to this object's authorization rows, whatever their
						// accessor type.
						Error =  this.OMDataManager.DataProvider.AddClause("OBJECTID",OMFieldDataType.Num ,OMOperator.Equal ,id,OMConjunction.None);
						if(Error!=null)
							return Error;

						Error = OMDataManager.DataProvider.ReadAllRecord("AUTHORIZATION","ALOM_AUTHORIZATION",null,ref privilege );

						if(Error!=null)
							return Error;

						// An object with no authorization rows still gets an OBJECT element that
						// holds only its ID, appended after this block.
						if(privilege != null && privilege !="")
						{
							outputXMLDoc = new XmlDocument();
							outputXMLDoc.LoadXml(privilege);
							authNodeList = null;
							TempNode = outputXMLDoc.SelectSingleNode("AUTHORIZATIONCOLLECTION");
							if(TempNode!=null)
								authNodeList = TempNode.SelectNodes("AUTHORIZATION");

							if(authNodeList!=null && authNodeList.Count>0)
							{
								// The list elements are reset before the XPath counts, so a
								// USERLIST, GROUPLIST or EVERYONE element built for an earlier
								// object is not attached to this one.
								nodeListUser = null;
								user=null;
								userNode=null;
								userIdNode=null;
								group=null;
								groupNode=null;
								groupIdNode=null;
								TempNode=null;
								nodeListGroup = null;
								accessType=null;
								everyonenode = null;
								nodeListEvery = null;
								privilegeNode=null;
								authorization=null;
								// Each list element is created only when the matching XPath finds
								// at least one record of that accessor type. The switch below
								// therefore appends into an element that exists for the type it is
								// handling.
								nodeListUser = outputXMLDoc.SelectNodes("AUTHORIZATIONCOLLECTION/AUTHORIZATION[ACCESSORTYPE/text()='USER']");
								if(nodeListUser.Count>0)
									user = tempdoc.CreateElement("USERLIST");
								nodeListGroup = outputXMLDoc.SelectNodes("AUTHORIZATIONCOLLECTION/AUTHORIZATION[ACCESSORTYPE/text()='GROUP']");
								if(nodeListGroup.Count>0)
									group = tempdoc.CreateElement("GROUPLIST");
								nodeListEvery = outputXMLDoc.SelectNodes("AUTHORIZATIONCOLLECTION/AUTHORIZATION[ACCESSORTYPE/text()='EVERYONE']");
								if(nodeListEvery.Count>0)
									everyonenode = tempdoc.CreateElement("EVERYONE");

								//Goes through each authorization node list
								foreach(XmlNode authNode in authNodeList)
								{
									accessType = authNode.SelectSingleNode("ACCESSORTYPE");
									// Accessor types other than USER, GROUP and EVERYONE match no
									// case and are left out of the output.
									switch(accessType.InnerText)
									{
										case "USER":
											userNode = tempdoc.CreateElement("USER");
											userIdNode = tempdoc.CreateElement("USERID");
											privilegeNode = tempdoc.CreateElement("PRIVILEGE");
											authorization = tempdoc.CreateElement("AUTHORIZATIONID");

											// ACCESSORID, PRIVILEGENAME and AUTHORIZATIONID must
											// be present in each record. If one is missing,
											// SelectSingleNode returns null and the resulting
											// exception is reported through the catch block.
											userIdNode.InnerText = authNode.SelectSingleNode("ACCESSORID").InnerText;
											privilegeNode.InnerText = authNode.SelectSingleNode("PRIVILEGENAME").InnerText;
											authorization.InnerText = authNode.SelectSingleNode("AUTHORIZATIONID").InnerText;

											userNode.AppendChild(userIdNode);
											userNode.AppendChild(privilegeNode);
											userNode.AppendChild(authorization);
											user.AppendChild(userNode);

											break;

										case "GROUP":
											groupNode = tempdoc.CreateElement("GROUP");
											groupIdNode = tempdoc.CreateElement("GROUPID");
											privilegeNode = tempdoc.CreateElement("PRIVILEGE");
											authorization = tempdoc.CreateElement("AUTHORIZATIONID");

											groupIdNode.InnerText = authNode.SelectSingleNode("ACCESSORID").InnerText;
											privilegeNode.InnerText = authNode.SelectSingleNode("PRIVILEGENAME").InnerText;
											authorization.InnerText = authNode.SelectSingleNode("AUTHORIZATIONID").InnerText;

											groupNode.AppendChild(groupIdNode);
											groupNode.AppendChild(privilegeNode);
											groupNode.AppendChild(authorization);
											group.AppendChild(groupNode);

											break;
										case "EVERYONE":
											// EVERYONE has no accessor id, so its PRIVILEGE and
											// AUTHORIZATIONID pairs go directly into the single
											// EVERYONE element. Two EVERYONE records give
											// PRIVILEGE, AUTHORIZATIONID, PRIVILEGE,
											// AUTHORIZATIONID in record order.
											privilegeNode = tempdoc.CreateElement("PRIVILEGE");
											authorization = tempdoc.CreateElement("AUTHORIZATIONID");

											authorization.InnerText = authNode.SelectSingleNode("AUTHORIZATIONID").InnerText;
											privilegeNode.InnerText = authNode.SelectSingleNode("PRIVILEGENAME").InnerText;
											everyonenode.AppendChild(privilegeNode);
											everyonenode.AppendChild(authorization);

											break;
											
									} //SWITCH
								}	// Authorized node list

								// The lists are attached in a fixed order (users, then groups,
								// then EVERYONE), regardless of the order of the records read.
								if(user!=null)
									objectnode.AppendChild(user);
								
								if(group!=null)
									objectnode.AppendChild(group);

								if(everyonenode!=null)
									objectnode.AppendChild(everyonenode);
							
							} //authNode List.Count
						
						} //privilege
	
						ObjNode.AppendChild(objectnode);
					
					} //End of the for loop

					// The root is attached only after every object is processed, so an error
					// returned midway leaves OutputXML unchanged.
					tempdoc.AppendChild(ObjNode);

					OutputXML = tempdoc.OuterXml;

				} //objlist.count
			
			
			} // Try	

			catch(Exception exp)
			{
				// Malformed input or record XML lands here as well as provider exceptions, and all
				// of them are reported as NO_SUCH_OBJECT.
				Error = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Record not found", OMErrorObjectType.Object,"AUTHORIZATION",OMErrorType.Exception,exp, "Exception in Method: public OMError ReadAllPrivilege(String InputXML,ref String OutputXML)");
				return Error;
			}
			return null;
		}
		
		#region RevokeAuthorization
		/// <summary>
		/// This method is used to remove authorization by checkin AccessRuleID. The function will
		/// read all the AccessRuleClauseID and revokes authorization for each clauseid read.
		/// Dependency: RevokeAuthorizationByClause()
		/// </summary>
		/// <param name="RuleID">AccessRuleID</param>
		/// <returns>On success null else OMError Object</returns>
		public OMError RevokeAuthorizationByRule(ulong RuleID)
		{
			OMError Error = null ;
			OMError ReturnError = null ;
			OMError ExceptionError =null;
			XmlDocument xmlOutDoc = null ;
			XmlNode temp = null ;
			XmlNode collectionNode = null;
			XmlNodeList nodeList = null;

			ulong clauseID = 0 ;
			string Output = null ;
			StringBuilder ExceptionMessage = null;
			bool ExceptionOccured=false ;
			// isNewTransaction records that this call created the data manager and so owns commit
			// and rollback. ExceptionOccured tells the finally block whether to roll back.
			bool isNewTransaction = false;

			try
			{
				//Create the data manager instance, if needed
				if(OMDataManager == null)
				{ 
					OMDataManager = new DataManager(this.TenantName);
					isNewTransaction = true;
				}

				// The trace check runs after the null check above, so OMDataManager exists when
				// it is read.
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage = new StringBuilder();
					ExceptionMessage.AppendFormat("{0}{1}","Inside Authorization: RevokeAuthorizationByRule Function Input Parameters RuleID: ",RuleID.ToString());
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
	
				//Creating the clause based on the AccessRuleID given
				Error = this.OMDataManager.DataProvider.AddClause("ACCESSRULEID",OMFieldDataType.Num ,OMOperator.Equal ,RuleID.ToString(),OMConjunction.None);
				if(Error != null)
				{
					ExceptionOccured  = true;
					return Error;
				}

				// Reads every clause row of the rule from ALOM_ACCESSRULECLAUSES as XML. A
				// provider error is rewrapped as Clause Not Found, keeping the original error type
				// and exception.
				Error = this.OMDataManager.DataProvider.ReadAllRecord("AccessRuleClauses" ,"ALOM_ACCESSRULECLAUSES",null,ref Output);
				if(Error!=null)
				{
					ExceptionOccured  = true;
					ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Clause Not Found", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
					return ReturnError ;
				}

				//If no Clauses exists then just return
				if(Output=="" || Output==null)
				{
					// A rule with no clause rows is reported as a NotAvailable error rather than
					// success, and an owned transaction is rolled back.
					ExceptionOccured  = true;
					ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT ,"Clause Not Found", OMErrorObjectType.Object,"Authorization" ,OMErrorType.NotAvailable );
					return ReturnError ;
				}
				else  //Parse the output XML and get the individual clauses to call RevokeAuthorizationByClause()
				{
					xmlOutDoc = new XmlDocument();
					xmlOutDoc.LoadXml(Output);
					collectionNode = xmlOutDoc.SelectSingleNode("ACCESSRULECLAUSESCOLLECTION");
					// If Output lacks an ACCESSRULECLAUSESCOLLECTION root, SelectSingleNode
					// returns null and the resulting exception goes to the catch block.
					nodeList = collectionNode.SelectNodes("ACCESSRULECLAUSES");
					
					if(nodeList.Count>0)
					{
						// For example, rule 7 with clause rows 11 and 12 calls
						// RevokeAuthorizationByClause(11) and then (12). Because the data manager
						// already exists for those calls, they neither commit nor roll back. If
						// clause 12 fails, this method returns at once and its finally calls
						// RollBack when it owns the transaction.
						foreach(XmlNode node in nodeList)
						{
							temp = node.SelectSingleNode("ACCESSRULECLAUSEID");
							// A non-numeric ACCESSRULECLAUSEID makes Convert.ToUInt64 throw, and
							// the catch block handles it.
							clauseID = Convert.ToUInt64(temp.InnerText);
							Error = RevokeAuthorizationByClause(clauseID);
							if(Error!=null)
							{
								ExceptionOccured  = true;
								ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Deletion failed", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
								return ReturnError ;
							}
						}
					}
				}
				// Commit runs once, after every clause has been revoked.
				if (isNewTransaction)
				{
					OMDataManager.DataProvider.Commit();
				}
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);
					ExceptionMessage.AppendFormat("End of Authorization: RevokeAuthorizationByRule Function.");
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null ;

			}
			catch(Exception exe)
			{
				ExceptionOccured  = true;
				// ExceptionMessage exists only when tracing built it on entry, so it is either
				// cleared or created here before the error text is written.
				if(ExceptionMessage != null)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);	
				}
				else
				{
					ExceptionMessage = new StringBuilder();
				}
				ExceptionMessage.AppendFormat("{0}{1}","Exception in Authorization: RevokeAuthorizationByRule Function Input Parameters RuleID: ",RuleID.ToString());
				ExceptionError = new OMError(OMErrorCodes.NO_SUCH_OBJECT ,"Authorization Deletion Failed", OMErrorObjectType.Object,"Authorization" ,OMErrorType.Exception,exe,ExceptionMessage.ToString());
				ExceptionTracing.LogError(this.TenantName, ExceptionError);
				return ExceptionError ;
			}
			finally
			{
				// The finally block runs for early returns too, so every failure path that set
				// ExceptionOccured rolls back an owned transaction. A nested call never rolls back
				// work belonging to its caller.
				if (isNewTransaction)
				{
					if (ExceptionOccured)
					{
						OMDataManager.DataProvider.RollBack();
					}
				}
			}
		}

		/// <summary>
		/// This method is used to remove authorization by checking AccessRuleClauseID. 
		/// </summary>
		/// <param name="ClauseID">AccessRuleClauseID</param>
		/// <returns>On success null else OMError Object</returns>
		public OMError RevokeAuthorizationByClause(ulong ClauseID)
		{
			OMError Error = null ;
			OMError ReturnError = null ;
			OMError ExceptionError =null;
			bool ExceptionOccured=false ;
			StringBuilder ExceptionMessage = null;
			bool isNewTransaction = false;

			try
			{
				//Create the data manager instance, if needed
				if(OMDataManager == null)
				{ 
					// When this method is called from RevokeAuthorizationByRule, the data manager
					// already exists, so isNewTransaction stays false and the caller decides
					// whether to commit or roll back.
					OMDataManager = new DataManager(this.TenantName);
					isNewTransaction = true;
				}
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage = new StringBuilder();
					ExceptionMessage.AppendFormat("{0}{1}","Inside Authorization: RevokeAuthorizationByClause Function Input Parameters ClauseID: ",ClauseID.ToString());
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
	
				//Creating the clause based on the AccessRuleClauseID given and deleting the authorizations
				Error = this.OMDataManager.DataProvider.AddClause("ACCESSRULECLAUSEID",OMFieldDataType.Num ,OMOperator.Equal ,ClauseID.ToString(),OMConjunction.None);
				if(Error != null)
				{
					ExceptionOccured  = true;
					return Error;
				}

				// Deletes the ALOM_AUTHORIZATION rows carrying this ACCESSRULECLAUSEID. Success
				// depends only on DeleteRecord returning no error.
				Error = this.OMDataManager.DataProvider.DeleteRecord("ALOM_AUTHORIZATION");
				if(Error!=null)
				{
					ExceptionOccured  = true;
					ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Deletion failed", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
					return ReturnError ;
				}
				if (isNewTransaction)
				{
					OMDataManager.DataProvider.Commit();
				}
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);
					ExceptionMessage.AppendFormat("End of Authorization: RevokeAuthorizationByClause Function.");
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null ;

			}
			catch(Exception exe)
			{
				ExceptionOccured  = true;
				if(ExceptionMessage != null)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);	
				}
				else
				{
					ExceptionMessage = new StringBuilder();
				}
				ExceptionMessage.AppendFormat("{0}{1}","Exception in Authorization: RevokeAuthorizationByClause Function Input Parameters ClauseID: ",ClauseID.ToString());
				ExceptionError = new OMError(OMErrorCodes.NO_SUCH_OBJECT ,"Authorization Deletion Failed", OMErrorObjectType.Object,"Authorization" ,OMErrorType.Exception,exe,ExceptionMessage.ToString());
				ExceptionTracing.LogError(this.TenantName, ExceptionError);
				return ExceptionError ;
			}
			finally
			{
				// Rollback happens only when this call created the data manager and a step failed.
				if (isNewTransaction)
				{
					if (ExceptionOccured)
					{
						OMDataManager.DataProvider.RollBack();
					}
				}
			}
		}
		#endregion
		
		#region RevokeAuthorizationForAccessor
		/// <summary>
		/// This method is used to remove all the authorization for the accessor id given. It executes 
		/// queries on database to revoke authorization for given accessor
		/// </summary>
		/// <param name="AccessorID">AccessorID</param>
		/// <param name="AccessorType">AccessorType</param>
		/// <returns>On success null else OMError</returns>
		public OMError RevokeAuthorizationForAccessor(ulong AccessorID,string AccessorType)
		{
			OMError Error = null ;
			OMError ReturnError = null ;
			OMError ExceptionError =null;
			bool ExceptionOccured=false ;
			bool Flag = false ;
			bool ExceptionFlag = false ;

			StringBuilder ExceptionMessage = null;
			StringBuilder OutputParameters = null;
			bool isNewTransaction = false;

			try
			{
				//Create the data manager instance, if needed
				if(OMDataManager == null)
				{ 
					OMDataManager = new DataManager(this.TenantName);
					isNewTransaction = true;
				}
				if(OMDataManager.TraceEnabled)
				{
					OutputParameters = new StringBuilder();
					OutputParameters.AppendFormat("{0}{1}{2}{3}","AccessorID: " ,AccessorID.ToString( ), " AccessorType; ", AccessorType);
					ExceptionMessage = new  StringBuilder();
					ExceptionMessage.AppendFormat("{0}{1}","Inside Authorization: RevokeAuthorizationForAccessor Function Input Parameters : ",OutputParameters.ToString());
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}

				// USER accessors have their rows deleted directly by accessor id. Any type other
				// than USER or GROUP matches neither branch, so nothing is deleted, an owned
				// transaction is still committed, and null is returned.
				if(AccessorType=="USER" )
				{
					Error =  DeleteAuthorizationForAccessorID (AccessorID.ToString());
					if(Error!=null)
					{
						ExceptionOccured =true ;
						ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Deletion failed", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
						return ReturnError ;
					}
					// The USER branch never sets ExceptionFlag.
					Flag = false;
				}
		
				if(AccessorType=="GROUP" )
				{
					// DeleteAuthForGroup walks the group's nested authorizations and reports
					// through Flag and ExceptionFlag by reference. Exceptions it rethrows reach
					// the catch block here and roll back an owned transaction.
					Error = DeleteAuthForGroup(AccessorID,ref Flag,ref ExceptionFlag);
					if(Error!=null)
					{
						ExceptionOccured = true ;
						ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Deletion failed", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
						return ReturnError ;
					}
				}
				// Commit requires both that no step failed and that this method owns the
				// transaction.
				if(!ExceptionOccured)
				{
					if (isNewTransaction)
					{
						OMDataManager.DataProvider.Commit();
					}
				}
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);
					ExceptionMessage.AppendFormat("End of Authorization: RevokeAuthorizationForAccessor Function.");
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null ;
			}
			catch(Exception exe)
			{
				ExceptionOccured = true ;
				if(ExceptionMessage != null)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);	
				}
				else
				{
					ExceptionMessage = new StringBuilder();
				}
				// OutputParameters is built here when tracing was off, so the logged error names
				// the accessor id and type in either case.
				if(OutputParameters == null)
				{
					OutputParameters = new StringBuilder();
					OutputParameters.AppendFormat("{0}{1}{2}{3}","AccessorID: " ,AccessorID.ToString( ), " AccessorType; ", AccessorType);
				}
				ExceptionMessage.AppendFormat("{0}{1}","Exception in Authorization: RevokeAuthorizationForAccessor Function Input Parameters: ",OutputParameters.ToString());
				ExceptionError = new OMError(OMErrorCodes.NO_SUCH_OBJECT ,"Authorization Deletion Failed", OMErrorObjectType.Object,"Authorization" ,OMErrorType.Exception,exe,ExceptionMessage.ToString());
				ExceptionTracing.LogError(this.TenantName, ExceptionError);
				return ExceptionError ;
			}
			finally
			{
				// Rollback happens only when this call created the data manager and a step failed,
				// including the early error returns above.
				if (isNewTransaction)
				{
					if (ExceptionOccured)
					{
						OMDataManager.DataProvider.RollBack();
					}
				}
			}
		}


		/// <summary>
		/// This method is used to delete the authorization for the specified group.
		/// </summary>
		/// <param name="AccessorID">AccessorID</param>
		/// <param name="ReturnFlag">Return Flag</param>
		/// <param name="DelAuthFlag">Delete Flag</param>
		/// <returns>On success null else OMError Object</returns>
		private OMError DeleteAuthForGroup(ulong AccessorID,ref bool ReturnFlag,ref bool DelAuthFlag)
		{
			OMError Error = null;
			OMError ReturnError = null;
			XmlDocument TempXmlDoc = null;
			XmlDocument GroupNodeListDoc = null;
			XmlNode TempNode = null;
			XmlNodeList AuthorizationNodeList = null;
			XmlNode TempAccId = null;
			XmlNode AuthorizationIDNode = null;
			XmlNode AccessorTypeNode = null;
			string Output = null;
			ulong AccessorID1 = 0;
			StringBuilder ExceptionMessage = null;
			
			try
			{
				// RevokeAuthorizationForAccessor creates OMDataManager before calling here, and
				// this method neither commits nor rolls back.
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage = new  StringBuilder ();
					ExceptionMessage.AppendFormat("{0}{1}","Inside Authorization: DeleteAuthForGroup Function Input Parameters AccessorID: ",AccessorID.ToString());
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
				// Reads every authorization row for the accessor. An accessor with no rows is
				// reported as an error, which RevokeAuthorizationForAccessor rewraps as
				// Authorization Deletion failed.
				Error = GetAuthorizationForAccessorID(AccessorID,ref Output);
				if(Error!=null)
				{
					ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization record not found", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
					return ReturnError ;
				}
				if(Output=="" || Output==null)
				{
					ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT ,"Authorization record not found", OMErrorObjectType.Object,"Authorization" ,OMErrorType.NotAvailable );
					return ReturnError ;
				}
				TempXmlDoc = new XmlDocument();
				TempXmlDoc.LoadXml(Output);
				TempNode = TempXmlDoc.SelectSingleNode("AUTHORIZATIONCOLLECTION");
				// The node list comes from TempXmlDoc, so overwriting Output with the parent
				// lookup inside the loop does not change the rows being walked.
				AuthorizationNodeList = TempNode.SelectNodes("AUTHORIZATION");
				if(AuthorizationNodeList.Count>0)
				{
					foreach(XmlNode node in AuthorizationNodeList)
					{
						AuthorizationIDNode = node.SelectSingleNode("AUTHORIZATIONID");
						TempAccId = node.SelectSingleNode("ACCESSORID");
						AccessorTypeNode = node.SelectSingleNode("ACCESSORTYPE");
						// Each GROUP row triggers the nested walk and then deletion of
						// AccessorID's rows. Each USER row triggers only the deletion, and rows of
						// other types are skipped.
						if(AccessorTypeNode.InnerText == "GROUP")
						{
							node.SelectSingleNode("PARENTACCESSORID");
							// Looks up rows whose parent authorization is this row's
							// AUTHORIZATIONID. Only the ACCESSORID of the first returned row is
							// followed, and the recursive call handles that accessor before this
							// accessor's rows are deleted. If that accessor has no rows of its
							// own, the recursive call returns an error and this method returns
							// Authorization Deletion failed.
							Error = GetAuthorizationRecordForParentAuthID(AuthorizationIDNode.InnerText,ref Output);
							if(Error!=null)
							{
								ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization record not found", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
								return ReturnError ;
							}
						
							if(Output != "" && Output!=null)
							{
								GroupNodeListDoc = new XmlDocument();
								GroupNodeListDoc.LoadXml(Output);
								TempNode = GroupNodeListDoc.SelectSingleNode("AUTHORIZATIONCOLLECTION/AUTHORIZATION/ACCESSORID");
								AccessorID1 = Convert.ToUInt64(TempNode.InnerText);
								Error = DeleteAuthForGroup(AccessorID1,ref ReturnFlag,ref DelAuthFlag);
								if(Error!=null)
								{
									ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Deletion failed", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
									return ReturnError ;
								}
							}
							DelAuthFlag = true;
							if(DelAuthFlag)
							{
								// Deletion targets the same AccessorID for every GROUP or USER
								// row, so an accessor with two such rows issues the same delete
								// twice.
								Error = DeleteAuthorizationForAccessorID (AccessorID.ToString());
								if(Error!=null)
								{
									ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Deletion failed", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
									DelAuthFlag = false;
									return ReturnError ;
								}
							}
						} // IF GroupCheck
						if(AccessorTypeNode.InnerText == "USER")
						{
							Error =DeleteAuthorizationForAccessorID(AccessorID.ToString());
							if(Error!=null)
							{
								ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Deletion failed", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
								return ReturnError ;
							}
						} // If UsereCheck

					}	//For Foreach
				}

				// ReturnFlag is set only on the success path. Error returns leave it as the caller
				// passed it, while a failed deletion sets DelAuthFlag back to false.
				ReturnFlag = true;
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);
					ExceptionMessage.AppendFormat("End of Authorization: DeleteAuthForGroup Function.");
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null;
			}
			catch(Exception exe)
			{
				// Exceptions are rethrown so that the public caller's catch block logs them and
				// rolls back an owned transaction.
				throw exe;
			}
		}

		#endregion

		#region RevokeAuthorizationOnInstance
		/// <summary>
		/// This method is used to remove the Authorization Record from the Database for the Object.
		/// </summary>
		/// <param name="ObjectID">Object ID</param>
		/// <returns>null on success else OMError object</returns>
		public OMError RevokeAuthorizationOnInstance(ulong ObjectID)
		{
			OMError Error = null ;
			OMError ReturnError = null ;
			OMError ExceptionError =null;
			bool ExceptionOccured=false ;
			StringBuilder ExceptionMessage = null;
			bool isNewTransaction = false ;

			try
			{
				//Create the data manager instance, if needed
				if(OMDataManager == null)
				{ 
					OMDataManager = new DataManager(this.TenantName);
					isNewTransaction = true;
				}
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage = new StringBuilder();
					ExceptionMessage.AppendFormat("{0}{1}","Inside Authorization: RevokeAuthorizationOnInstance Function Input Parameters ObjectID: ",ObjectID.ToString());
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
	
				//Creating the clause based on the ObjectID given
				Error = this.OMDataManager.DataProvider.AddClause("OBJECTID",OMFieldDataType.Num ,OMOperator.Equal ,ObjectID.ToString(),OMConjunction.None);
				if(Error != null)
				{
					ExceptionOccured  = true;
					return Error;
				}



				// Removes every ALOM_AUTHORIZATION row for the object, whatever the accessor type
				// or rule clause. A provider error is rewrapped as Authorization Deletion failed
				// with the original error type and exception.
				Error = this.OMDataManager.DataProvider.DeleteRecord("ALOM_AUTHORIZATION");
				if(Error!=null)
				{
					ExceptionOccured  = true;
					ReturnError = new OMError(OMErrorCodes.NO_SUCH_OBJECT,"Authorization Deletion failed", OMErrorObjectType.Object,"Authorization" ,Error.ErrorType,Error.ExceptionObject );
					return ReturnError ;
				}
				// Commit happens only when this call created the data manager; otherwise the
				// caller that owns it decides.
				if (isNewTransaction)
				{
					OMDataManager.DataProvider.Commit();
				}
				if(OMDataManager.TraceEnabled)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);
					ExceptionMessage.AppendFormat("End of Authorization: RevokeAuthorizationOnInstance Function.");
					ExceptionTracing.TraceLog(ExceptionMessage.ToString(),"Authorization",this.TenantName,System.DateTime.Now);
				}
				return null ;
			}
			catch(Exception exe)
			{
				ExceptionOccured  = true;
				if(ExceptionMessage != null)
				{
					ExceptionMessage.Remove(0,ExceptionMessage.Length);	
				}
				else
				{
					ExceptionMessage = new StringBuilder();
				}
				ExceptionMessage.AppendFormat("{0}{1}","Exception in Authorization: RevokeAuthorizationOnInstance Function Input Parameters ObjectID: ",ObjectID.ToString());
				ExceptionError = new OMError(OMErrorCodes.NO_SUCH_OBJECT ,"Authorization Deletion Failed", OMErrorObjectType.Object,"Authorization" ,OMErrorType.Exception,exe,ExceptionMessage.ToString());
				ExceptionTracing.LogError(this.TenantName, ExceptionError);
				return ExceptionError ;
			}
			finally
			{
				// Rollback happens only when this call created the data manager and a step failed.
				if (isNewTransaction)
				{
					if (ExceptionOccured)
					{
						OMDataManager.DataProvider.RollBack();
					}
				}
			}
		}
		#endregion
	}
}
