using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;

namespace Welbeza.ObjectManager.Search
{
	internal class Parser
	{
		//Private Members---------------
		private StringCollection m_PostFixString;				//Used for returning the result.. this string is used for querying the db and returning the result
		private StringBuilder m_IgnoredChars;					//Used for returning string of ignored chars..For eg. separators such as >, \ and space are ignored.
		private bool m_IsValid;									//Used to identify whether the search string is in right format or not
		private StringCollection m_SearchString;				//Used to create postfix string.. another string is formed which is used internally to create the post fix string
		private Stack m_OperandStack;
		private Stack m_OperatorStack;
		//Private Members---------------

		public Parser()
		{			
			m_PostFixString = new StringCollection();
			m_SearchString = new StringCollection();
			m_OperandStack = new Stack();
			m_OperatorStack = new Stack();
			m_IgnoredChars = new StringBuilder();
			m_IsValid = true;
		}

		public StringCollection PostFixString 
		{
			get {return m_PostFixString;}
		}

		public StringCollection SearchString
		{
			set {m_SearchString = value;}
		}

		public bool IsValid
		{
			get {return m_IsValid;}
		}

		public string IgnoredChars
		{
			get {return m_IgnoredChars.ToString();}
		}


		/// <summary>
		/// Parses the Input String seperating out the different keywords and operators
		/// </summary>
		/// <param name="InputString"></param>
		/// <returns></returns>
		public OMError ParseString(string InputString)
		{
			Regex reg1 = new Regex(@"[\s\t`~!@#$%^&()_=;':\[\]\{\}<>\\\|"",./?]");
			// Matches one double-quoted run; the balancing group ANYTEXT tracks inner quotes so a
			// phrase only matches when they pair up.
			Regex reg2 = new Regex(@"""(?>[^""""]+|""(?<ANYTEXT>)|""(?<-ANYTEXT>))*(?(ANYTEXT)(?!))""");
			StringBuilder sb = new StringBuilder();
			StringDictionary stringHash = new StringDictionary();
			MatchCollection matchCol = null;
			string macro = "EPMACRO";
			string tempStr = "";
			char delimiter = '\"';
			int index = 0;
			OMError error = null;

			try
			{
				matchCol = reg2.Matches(InputString);
				foreach (Match m in matchCol)
				{
					string matchString = m.ToString();
					int sIndex = InputString.IndexOf(matchString);
				
					//The expression below checks for a space before the quoted text.
					//If there is a - sign then it will have to be added to the tempStr variable.
					tempStr = (matchString.Trim(delimiter));
					// Placeholder key is the phrase's start index plus EPMACRO, so two phrases at
					// different positions get different keys; a repeated identical phrase gives
					// the same key and makes Add throw, which ParseString returns as an error.
					sb.AppendFormat("{0}{1}",sIndex, macro);
					// A placeholder glued to the previous word needs a leading space, or the split
					// would fuse it with that word and the lookup would miss it.
					if(sIndex != 0  && InputString[sIndex - 1] != ' ')
					{
						if(InputString[sIndex - 1] == '-')
						{
							InputString = InputString.Replace(matchString ,string.Format(" {0} ",sb.ToString()));
							// A '-' right before the quote negates the phrase; the minus stays in
							// the input and splits off as a lone "-" token, which is skipped
							// later.
							tempStr = "-" + tempStr;
						}
						else
						{
							InputString = InputString.Replace(matchString ,string.Format(" {0} ",sb.ToString()));
						}
					}
					else
					{
						InputString = InputString.Replace(matchString ,string.Format("{0} ",sb.ToString()));
					}
					// Maps the placeholder back to the unquoted phrase so the split loop can
					// restore it as one token, spaces included.
					stringHash.Add(sb.ToString() , tempStr);
					sb.Length = 0;
				}

				// Apply what left in search string
				MatchCollection mCol = reg1.Matches(InputString);
				if ( mCol.Count > 0 )
				{
					// Lists every ignored character comma-separated with no trailing comma, so the
					// last one is appended on its own.
					for ( int i = 0; i < mCol.Count - 1; i++ )
					{
						m_IgnoredChars.AppendFormat( "{0}," , mCol[i]);
					}
					m_IgnoredChars.AppendFormat( "{0}" , mCol[mCol.Count-1]);
				}
				// Every separator, space included, is a split point, so runs of separators leave
				// empty strings that are skipped below.
				string[] strArr = reg1.Split( InputString );
				index = 0;
				while ( index < strArr.Length )
				{
					string temp = strArr[index];
					if(stringHash.ContainsKey(temp))
					{
						temp = stringHash[temp];
					}
					// Empty pieces and a bare "-" carry no search term.
					if(temp != "" && temp != "-")
					{
						if(m_SearchString.Count > 0)
						{
							// An operand after an operator is kept, except a negated term after
							// NOT, which would be a double negation and marks the input invalid.
							if(isOperator(m_SearchString[m_SearchString.Count-1]) && !isOperator(temp))
							{
								if(temp.IndexOf("-") == 0 && m_SearchString[m_SearchString.Count - 1].ToUpper() == "NOT")
								{
									m_IsValid = false;
								}
								else
								{
									m_SearchString.Add(temp);
								}
							}
							else if(!isOperator(m_SearchString[m_SearchString.Count-1]) && isOperator(temp))
							{
								if(temp == "+")
								{
									// "+" between terms is stored as OR.
									m_SearchString.Add("OR");
								}
								else if(temp.ToUpper() == "NOT" && index + 1 < strArr.Length )
								{
									// NOT consumes the next non-empty piece and becomes "AND -term",
									// so no NOT token ever reaches the list from here; a quoted
									// phrase's placeholder is restored to the phrase.
									++index;
									while(index + 1 < strArr.Length && strArr[index] == "")
									{
										++index;
									}
									temp = stringHash.ContainsKey(strArr[index]) ? stringHash[strArr[index]] : strArr[index];
									temp = "-" + temp;
									m_SearchString.Add("AND");
									m_SearchString.Add(temp);
								}
								else
								{
									m_SearchString.Add(temp);
								}
							}
							else if(!isOperator(m_SearchString[m_SearchString.Count-1]) && !isOperator(temp))
							{
								// Two adjacent terms get an implicit AND.
								m_SearchString.Add("AND");
								m_SearchString.Add(temp);
							}
							else if(isOperator(m_SearchString[m_SearchString.Count-1]) && isOperator(temp))
							{
								m_IsValid = false;
							}
						}
						else if (isOperator(temp))
						{
							m_IsValid = false;
						}
						else
						{
							m_SearchString.Add(temp);
						}
					}
					index++;
				}

				// A search must have at least one token and may not start or end with an operator.
				if(m_SearchString.Count == 0 || isOperator(m_SearchString[m_SearchString.Count-1]) || isOperator(m_SearchString[0]))
				{
					m_IsValid = false;
				}
			}
			catch(System.Exception exception)
			{
				error = new OMError(OMErrorCodes.InvalidArgument, "Exception in Parsing the Input String", OMErrorObjectType.ExceptionObj, "Input String", OMErrorType.Exception, exception, "");
				m_IsValid = false;
				return error;
			}

			return null;
		}

		/// <summary>
		/// Converts m_SearchString to postfix with a shunting-yard pass; ParseString must run
		/// first, and results accumulate on repeated calls.
		/// </summary>
		public OMError PostFix()
		{
			OMError error = null;
			int count = 0;
			string temp = "";

			try
			{
				foreach(string str in m_SearchString)
				{
					count++;
					if(!(isOperator(str)))
					{
						m_OperandStack.Push(str);
						m_PostFixString.Add(m_OperandStack.Peek().ToString());
					}
					else
					{
						// Pops operators that outrank the incoming one; parentheses are dropped
						// rather than emitted.
						while(m_OperatorStack.Count !=0 && precedence(m_OperatorStack.Peek().ToString(), str))
						{
							if(m_OperatorStack.Peek().ToString() == "(" || m_OperatorStack.Peek().ToString() == ")")
							{
								temp = m_OperatorStack.Pop().ToString();
							}
							else
							{
								temp = m_OperatorStack.Pop().ToString();
								m_OperandStack.Push(temp);
								m_PostFixString.Add(m_OperandStack.Peek().ToString());
							}
						}
						m_OperatorStack.Push(str);
					}
				}

				// Emits the operators still waiting, highest on the stack first, e.g. "a OR b AND
				// c" gives a b c AND OR.
				while(m_OperatorStack.Count != 0)
				{
					if(m_OperatorStack.Peek().ToString() == "(" || m_OperatorStack.Peek().ToString() == ")")
					{
						temp = m_OperatorStack.Pop().ToString();
					}
					else
					{
						temp = m_OperatorStack.Pop().ToString();
						m_OperandStack.Push(temp);
						m_PostFixString.Add(m_OperandStack.Peek().ToString());
					}
				}
			}
			catch(System.Exception exception)
			{
				error = new OMError(OMErrorCodes.InvalidArgument, "Exception in preparing the PostFix Expression", OMErrorObjectType.ExceptionObj, "Post Fix Expression", OMErrorType.Exception, exception, "");
				m_PostFixString.Clear();
				return error;
			}

			return null;
		}

		/// <summary>
		/// This will evaluate the priority
		/// </summary>
		/// <param name="oper1"></param>
		/// <param name="oper2"></param>
		/// <returns></returns>
		private bool precedence(string oper1, string oper2)
		{
			if(oper1.ToUpper() == "NOT" && oper2.ToUpper() == "OR")
			{
				return true;
			}
			else if(oper1.ToUpper() == "NOT" && oper2.ToUpper() == "AND")
			{
				return true;
			}
			else if(oper1.ToUpper() == "AND" && oper2.ToUpper() == "OR")
			{
				return true;
			}
			else if(oper1 == "(")
			{
				return false;
			}
			else if(oper2 == "(" && oper1 != ")")
			{
				return false;
			}
			else if(oper2 == ")" && oper1 != "(")
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Checks if the input string contains the operators
		/// </summary>
		/// <param name="oper"></param>
		/// <returns></returns>
		private bool isOperator(string oper)
		{
			if(oper.ToUpper() == "OR" || oper.ToUpper() == "AND" || oper.ToUpper() == "NOT" || oper == "+")
			{
				return true;
			}
			
			return false;
		}
	}
}
