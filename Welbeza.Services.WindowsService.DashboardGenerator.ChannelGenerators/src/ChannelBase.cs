/*
 * Base class for dashboard channels: it builds each channel's HTML fragment, serves it from a
 * cache or stores it there, and wraps it in a header bar with icons according to a rendition mode.
 * Run is the entry point. It reads a ChannelContextData, gets a cache key and any cached body, and
 * applies rendition settings from the channel definition and the additional-info XML. On a cache
 * miss it calls the subclass's Invoke and Render between wrapper markup, caches the result, and
 * finally builds ChannelHTML through PrepareChannelHTML and PrepareChannelDiv. Failures go through
 * PrepareError, which keeps them in the public ErrorXML field that later steps check to stop early
 * or skip caching. Subclasses also get helpers to prepare search input, sort search output,
 * collect or pull referenced files, and delegate list and chart rendering.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;
using System.Configuration;
using Welbeza.Diagnostic;
using Welbeza.Services.Engines;

namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{
    /// <summary>
    /// Subclasses supply Invoke to gather data and Render to append markup. Both run only when the
    /// cache has no body, inside Run's error handling, and the public fields below must be set
    /// before Run is called.
    /// </summary>
    public abstract class ChannelBase
    {
        /// <summary>
        /// Chooses how PrepareChannelHTML wraps the body. OnlyContents and XmlData are handled
        /// alike there: the body is emitted with no header, icons or message row.
        /// </summary>
        public enum ChannelRenditionMode
        {
            /// <summary>
            /// Complete rendition includes Channel Header, Channel Contents, Missing Requriement Message and icons for Channel Manipulation.
            /// </summary>
            Complete = 0,
            /// <summary>
            /// CompleteWithoutIcons rendition includes Channel Header, Channel Contents, Missing Requirement Message but not icons for Channel Manipulation.
            /// </summary>
            CompleteWithoutIcons = 1,
            /// <summary>
            /// OnlyContents rendition returns only contents of the Channel, exclude the heading, 
            /// missing requirement message and the icons available for channel manipulation.
            /// </summary>
            OnlyContents = 2,
            /// <summary>
            /// XmlData renditions returns only the xml data in XmlAttribute
            /// The XmlData rendition is needed for channels like CaseSummary in which consumer will prepare
            /// rendition.
            /// </summary>
            XmlData = 3
        }
        #region Constants
        /// <summary>
        /// Placeholder in search XML that ProcessSearchInputParameters replaces with the login
        /// user's ID when the channel definition is in personalization mode.
        /// </summary>
        protected const string LoginUser = "$ALLOGINUSERAL$";
        #endregion Constants

        /// <summary>
        /// Signature of the PreRender and PostRender hooks; Run passes its own context argument
        /// through unchanged.
        /// </summary>
        public delegate void PluginFunction(object Context);

        /// <summary>
        /// Called just before and after Render inside Run's render try block, so an exception from
        /// a hook is handled exactly like a Render failure.
        /// </summary>
        public PluginFunction PreRender = null;
        public PluginFunction PostRender = null;
        /// <summary>
        /// When non-empty, PrepareChannelDiv inserts this markup as-is in the header cell instead
        /// of the HTML-encoded ChannelName.
        /// </summary>
        public StringBuilder ChannelHeaderHTML = null;
        /// <summary>
        /// If set during Invoke or Render, Run wraps it in a breadcrumb block and substitutes it
        /// for the placeholder at the top of the body; if left null, the placeholder is removed.
        /// </summary>
        public StringBuilder ChannelBreadCrumbHTML = null;
        /// <summary>
        /// Null after the cache lookup means no cached body, which is what triggers Invoke and
        /// Render in Run.
        /// </summary>
        public StringBuilder ChannelBodyHTML = null;
        /// <summary>
        /// Final output of Run, rebuilt on every run from ChannelBodyHTML and the rendition mode.
        /// </summary>
        public StringBuilder ChannelHTML = null;
        /// <summary>
        /// Reset to an empty builder at the start of each Run; nothing else in this class reads it.
        /// </summary>
        public StringBuilder ChannelOutputParams = null;
        /// <summary>
        /// Appended without encoding into the message row of each Min or Max div.
        /// </summary>
        public string ChannelMessage = null;
        /// <summary>
        /// Defaults to true; Run overwrites it only when the display layout has a
        /// ShowNotdataMessage element, whose text must parse as true or false.
        /// </summary>
        public bool ShowNotdataMessage = true;
        public ChannelContextData MyContextData = null;
        public XmlNode ChannelDefinitionNode = null;
        public XmlNode UserPersonalizationNode = null;
        public XmlNode AdditionalInfoNode = null;
        /// <summary>
        /// Passed to the cache when the body is stored; the default value is a zero TimeSpan.
        /// </summary>
        public TimeSpan ExpriationInterval = default(TimeSpan);
        /// <summary>
        /// Set true by the constructor. When true and DoExplicitGenerate is false, Run tries the
        /// cache first; when true, a freshly built body without errors is stored.
        /// </summary>
        public Boolean DoChannelContentCaching;
        /// <summary>
        /// When true, Run invalidates the cached body and skips the cache read, so the channel is
        /// always regenerated (and stored again if caching is on).
        /// </summary>
        public Boolean DoExplicitGenerate;
        public String DashboardID = null;
        public String PageID = null;
        public String ChannelID = null;
        public String ChannelName = null;
        public String ChannelType = null;
        /// <summary>
        /// Only the exact value "Maximize" makes the Max div visible in Complete mode; any other
        /// value, null included, shows the Min div.
        /// </summary>
        public String ChannelDisplayState = null;
        /// <summary>
        /// Chooses between an active close icon and a disabled one in PrepareChannelDiv.
        /// </summary>
        public Boolean ChannelIsRemovable = false;
        /// <summary>
        /// Chooses between an active edit icon that opens the personalization page and a disabled
        /// one.
        /// </summary>
        public Boolean ChannelCanPersonalize = false;
        public Boolean IsAnyticalRendition = false;
        /// <summary>
        /// Passed as the last argument of the client-side RefreshChannel call on the refresh icon.
        /// </summary>
        public string ChannelRefreshArgument = null;
        /// <summary>
        /// Suffix of every element id emitted here, such as Div_Channel_Body_ and
        /// Div_&lt;id&gt;_Max, so two channels on one page with the same value would produce
        /// duplicate ids.
        /// </summary>
        public string UniqueID = null;
        /// <summary>
        /// Latest error collection XML. A non-null value makes Run return before rendering and
        /// prevents caching, and PrepareError adds any existing value as an extra entry to the next
        /// error.
        /// </summary>
        public String ErrorXML = null;
        public string ChannelUserPersonalizationXML = null;
        /// <summary>
        /// Starts at Complete; Run can change it from configuration through SetChannelRendition.
        /// </summary>
        public ChannelRenditionMode ChannelRendition = ChannelRenditionMode.Complete;

        /// <summary>
        /// Cache key that the cache manager fills in at the start of Run from the page, channel,
        /// standard parameters and additional info; later cache calls in Run reuse it.
        /// </summary>
        private string ChannelDataUniqueID = null;
        #region Constructor

        /// <summary>
        /// Caching is on and forced regeneration off unless a caller changes these fields before
        /// Run.
        /// </summary>
        public ChannelBase()
        {
            DoChannelContentCaching = true;
            DoExplicitGenerate = false;
        }
        #endregion

        /// <summary>
        /// Called only on a cache miss, after the context's PreExecutefunction; an exception is
        /// recorded through PrepareError, but Run still goes on to render.
        /// </summary>
        public abstract void Invoke(object Context);
        /// <summary>
        /// Called between the open and close table markup Run writes, so anything it appends to
        /// ChannelBodyHTML lands inside the body cell; an exception discards the whole body.
        /// </summary>
        public abstract void Render(object Context);

        /// <summary>
        /// Runs the pre processing instructions if any
        /// </summary>
        /// <param name="Context"></param>
        public void Run(Object Context)
        {
            // Run proceeds in this order: fetch the cache key and any cached body, apply rendition
            // settings, build the body on a miss, store it, then wrap it. Its finally block
            // signals the context's WaitForMe event, so a waiting processor is released on every
            // exit, including the early returns and caught failures.
            XmlNode DisplayNode = null;
            StringBuilder BreadCrumbHTML = null;
            try
            {
                // Both builders are reset here so no output from an earlier Run on the same
                // instance is carried over.
                ChannelBodyHTML = new StringBuilder(512);
                ChannelOutputParams = new StringBuilder(512);
                MyContextData = (ChannelContextData)Context;
                // The body must start as null because the cache call below fills it only on a hit;
                // the null check further down relies on that to detect a miss.
                ChannelBodyHTML = null;
                //Code For Caching
                MyContextData.Cachemanger.GetChannelDataUniqueID(PageID, ChannelID, ref MyContextData.InputData.Standardparameters, AdditionalInfoNode, ref this.ChannelDataUniqueID);
                // Display settings come from the channel definition; the path spelling
                // "AddtionalInfo" has to match the configuration XML exactly.
                DisplayNode = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout/AddtionalInfo");

                // Forced regeneration wins over caching: the cached entry is invalidated and no
                // read is done, so ChannelBodyHTML stays null and the body is rebuilt below.
                if (this.DoExplicitGenerate)
                {
                    //Regeneration of Cache
                    ErrorXML = MyContextData.Cachemanger.InvalidateChannelContent(this.ChannelDataUniqueID, ref MyContextData.InputData.Standardparameters);
                    // An invalidation failure stops Run here, leaving ChannelHTML empty and the
                    // error in ErrorXML.
                    if (ErrorXML != null)
                        return;
                }
                else if (DoChannelContentCaching == true)
                {
                    //Get the channel contents from cache
                    ErrorXML = MyContextData.Cachemanger.GetChannelContents(ChannelDataUniqueID, ref ChannelBodyHTML, ref MyContextData.InputData.Standardparameters);
                }

                // A failed cache read also ends Run before any rendering.
                if (ErrorXML != null)
                    return;

                // Rendition settings are applied before the cache-miss check, so they affect
                // cached and freshly built bodies alike.
                if (DisplayNode != null)
                {
                    if (DisplayNode.SelectSingleNode("Rendition") != null)
                        SetChannelRendition(DisplayNode.SelectSingleNode("Rendition").InnerText);
                    if (DisplayNode.SelectSingleNode("ShowNotdataMessage") != null)
                        ShowNotdataMessage = bool.Parse(DisplayNode.SelectSingleNode("ShowNotdataMessage").InnerText);
                }
                // Applied after the display layout, so a Rendition in the per-request additional
                // info overrides the configured one; unknown values leave the current mode.
                if (AdditionalInfoNode != null && AdditionalInfoNode.SelectSingleNode("Rendition") != null)
                    SetChannelRendition(AdditionalInfoNode.SelectSingleNode("Rendition").InnerText);

                // Cache miss, or forced regeneration: build the body from scratch.
                if (ChannelBodyHTML == null)
                {
                    //No Cache exists
                    ChannelBodyHTML = new StringBuilder(1024);
                    // Method called if Pre execute is there
                    if (((ChannelContextData)Context).PreExecutefunction != null)
                    {
                        ((ChannelContextData)Context).PreExecutefunction(Context);
                    }
                    // Invoke has its own try so that a data failure is recorded but still yields a
                    // rendered frame; because ErrorXML is then set, the result is not cached.
                    try
                    {
                        Invoke(Context);
                    }
                    catch (Exception InvokeException)
                    {
                        // Example: Invoke throws, ErrorXML becomes "<type>_CHANNEL_FAILED" XML,
                        // Render still runs, and the check before SetChannelContents skips
                        // caching.
                        PrepareError(InvokeException, null, "Invoke");
                    }
                    try
                    {
                        // Placeholder reserved at the top of the body because the breadcrumb is
                        // only known after Render; it is replaced or removed below.
                        ChannelBodyHTML.Append("<div>ChannelBreadCrumbHTML</div>");
                        // Outer body div, then a first row holding an empty parameter div, then
                        // the open cell that Render writes into.
                        ChannelBodyHTML.Append("<div><div id='Div_Channel_Body_" + UniqueID + "' >");
                        ChannelBodyHTML.Append("<table cellpadding=\"3\" cellspacing=\"0\" style=\"width: 100%\" >");
                        ChannelBodyHTML.Append("<tr>");
                        ChannelBodyHTML.Append("<td>");
                        ChannelBodyHTML.Append("<div id='Div_Channel_Param_" + UniqueID + "' ></div>");
                        ChannelBodyHTML.Append("</td>");
                        ChannelBodyHTML.Append("</tr>");
                        ChannelBodyHTML.Append("<tr>");
                        ChannelBodyHTML.Append("<td>");

                        // Hook order is PreRender, Render, PostRender, all inside this try.
                        if (PreRender != null)
                            PreRender(Context);
                        // All Channel extending from ChannelBase should write this function to perform the channels rendition
                        Render(Context);
                        if (this.PostRender != null)
                            this.PostRender(Context);

                        // A breadcrumb supplied by Invoke, Render or either hook replaces the
                        // placeholder with its own wrapped block.
                        if (this.ChannelBreadCrumbHTML != null)
                        {
                            BreadCrumbHTML = new StringBuilder(125);
                            BreadCrumbHTML.Append("<div>");
                            BreadCrumbHTML.Append("<table style=\"width: 100%\">");
                            BreadCrumbHTML.Append("<tr>");
                            BreadCrumbHTML.Append("<td> ");
                            BreadCrumbHTML.Append("<div id='Div_Channel_BreadCrumb_" + UniqueID + "' >");
                            BreadCrumbHTML.Append(ChannelBreadCrumbHTML);
                            BreadCrumbHTML.Append("</div>");
                            BreadCrumbHTML.Append("</td>");
                            BreadCrumbHTML.Append("</tr>");
                            BreadCrumbHTML.Append("</table>");
                            BreadCrumbHTML.Append("</div>");
                            // StringBuilder.Replace swaps every occurrence, so Render output that
                            // contains the exact placeholder text would be replaced too.
                            ChannelBodyHTML.Replace("<div>ChannelBreadCrumbHTML</div>", BreadCrumbHTML.ToString());
                        }
                        else
                        {
                            // Without a breadcrumb the placeholder is removed so no stray text
                            // reaches the page.
                            ChannelBodyHTML.Replace("<div>ChannelBreadCrumbHTML</div>", "");

                        }

                        // Closes the cell, row, table and the two divs opened before Render.
                        ChannelBodyHTML.Append("</td>");
                        ChannelBodyHTML.Append("</tr>");
                        ChannelBodyHTML.Append("</table>");
                        ChannelBodyHTML.Append("</div></div>");

                    }
                    catch (Exception EXC)
                    {
                        // On any render failure the partial body is discarded and replaced by the
                        // message from the Errorinchannelrendition app setting, and the error is
                        // recorded.
                        ChannelBodyHTML.Remove(0, ChannelBodyHTML.Length);
                        ChannelBodyHTML.Append("<a class=\"Text\">" + ConfigurationManager.AppSettings["Errorinchannelrendition"] + "</a>");
                        PrepareError(EXC, null, "Render");
                    }

                    //Call the post execute of channel if it is there                    
                    if (((ChannelContextData)Context).PostExecutefunction != null)
                    {
                        ((ChannelContextData)Context).PostExecutefunction(Context);
                    }
                    // Only error-free bodies are cached, so a failed Invoke or Render is retried
                    // on the next Run.
                    if (DoChannelContentCaching && ErrorXML == null)
                    {
                      
                        // Stored under the key obtained at the start of Run, with
                        // ExpriationInterval and a CID tag holding the channel ID.
                        MyContextData.Cachemanger.SetChannelContents(ChannelDataUniqueID, ref ChannelBodyHTML, ExpriationInterval, "<CID>" + ChannelID + "</CID>", ref MyContextData.InputData.Standardparameters);
                    }
                }

                //Prepare channel Div's. 
                try
                {
                    // Wrapping runs for both cached and new bodies, and also after a recorded
                    // Invoke or Render error.
                    ChannelHTML = new StringBuilder(1024);
                    PrepareChannelHTML();
                }
                catch (Exception CHTMLEx)
                {
                    PrepareError(CHTMLEx, null, "PrepareChannelHTML");
                }
            }
            catch (Exception RunEx)
            {
                // Catches failures outside the inner blocks, such as a null definition node, a
                // cache manager exception or a ShowNotdataMessage value that is neither true nor
                // false.
                PrepareError(RunEx, null, "Run");
            }
            finally
            {
                // We have to tell the channel processor that current chanels is done
                //and it no more on queue
                ((ChannelContextData)Context).WaitForMe.Set();
            }
        }

        ///This funcion prepares the Channel based on Channel Rendtion
        private void PrepareChannelHTML()
        {
            //Start blocking the channel's together
            ChannelHTML.Append("<div id='Div_Channel_Contents_" + UniqueID + "' >");


            // Every mode shares the outer Div_Channel_Contents_ wrapper; the modes differ only in
            // what goes inside it.
            switch (ChannelRendition)
            {
                case (ChannelRenditionMode.Complete):
                    {//Complete
                        // Complete mode writes both a Min div and a Max div, only one of them
                        // visible, so the client can switch between them without a round trip.
                        if (ChannelDisplayState == "Maximize")
                        {
                            PrepareChannelDiv("Min", "none");
                            PrepareChannelDiv("Max", "block");
                        }
                        else
                        {
                            PrepareChannelDiv("Min", "block");
                            PrepareChannelDiv("Max", "none");
                        }
                    }
                    break;
                // Only the Max div is written, always visible, and PrepareChannelDiv leaves out
                // the icons for this mode.
                case (ChannelRenditionMode.CompleteWithoutIcons):
                    {//Complete Without Icons                        
                        PrepareChannelDiv("Max", "block");
                    }
                    break;
                // OnlyContents and XmlData both emit the body with no header, icons or message
                // row.
                case (ChannelRenditionMode.OnlyContents):
                case (ChannelRenditionMode.XmlData):
                    {//Only Contents
                        ChannelHTML.Append(ChannelBodyHTML);
                    }
                    break;
            }

            //End blocking the channel's together
            ChannelHTML.Append("</div>");
        }

        /// <summary>
        /// Writes one channel frame: a header bar with title and icons, the body only when
        /// DivChannelDisplayState is "Max", then a message row. The div id is
        /// Div_&lt;UniqueID&gt;_&lt;state&gt;, and Display sets its CSS display value.
        /// </summary>
        private void PrepareChannelDiv(string DivChannelDisplayState, string Display)
        {
            string ActionChannelDisplayState = null;
            string ImageTitle = null;
            string channelPersonalizationURL = null;

            // The personalization URL is built for every frame, even when the edit icon ends up
            // disabled.
            MyContextData.Cachemanger.PrepareRedirectURL(@"/Dashboard/ASPX/ChannelPersonalization.aspx",
                "ChannelID=" + ChannelID +
                "&ChannelType=" + ChannelType +
                "&ChannelPersonalizationUniqueID=" + UniqueID, ref channelPersonalizationURL, ref MyContextData.InputData.Standardparameters);

            // Each frame's icon performs the opposite action: the Max frame shows a minimize icon
            // and the Min frame a maximize icon, each with a localized title.
            if (DivChannelDisplayState == "Max")
            {
                ActionChannelDisplayState = "Min";
                ImageTitle = Localization.GetStringByPath("ALResource", this.MyContextData.InputData.Standardparameters.TenantName, this.MyContextData.InputData.Standardparameters.Language, "DB_Minimize_Shared");
            }
            else
            {
                ActionChannelDisplayState = "Max";
                ImageTitle = Localization.GetStringByPath("ALResource", this.MyContextData.InputData.Standardparameters.TenantName, this.MyContextData.InputData.Standardparameters.Language, "DB_Maximize_Shared");
            }


            // With UniqueID "7" and state "Min", the id is Div_7_Min, which the client-side Max
            // and Min functions address.
            ChannelHTML.Append("<div id='Div_" + UniqueID + "_" + DivChannelDisplayState + "' style=\"display:" + Display + "\">");
            ChannelHTML.Append("<table class=\"ChannelBorder\" cellpadding=\"0\" cellspacing=\"0\" style=\"width: 100%\">");
            ChannelHTML.Append("<tr class=\"ChannelSectionBk\">");
            ChannelHTML.Append("<td class=\"ChannelSectionHeaderBar\">");
            ChannelHTML.Append("<table cellpadding=\"0\" cellspacing=\"0\" style=\"width: 100%\">");
            ChannelHTML.Append("<tr>");
            // Only Complete mode makes the header a drag handle by setting the client-side
            // OverTargetWindow and ChannelWindow variables.
            if (ChannelRendition == ChannelRenditionMode.Complete)
            {
                ChannelHTML.Append("<td onmousedown=\"OverTargetWindow=true;ChannelWindow=this;\" onmouseup=\"OverTargetWindow=false;\" style=\"cursor:move; width: 100%\">");
            }
            else
            {
                ChannelHTML.Append("<td style=\"width: 100%\">");
            }
            ChannelHTML.Append("<table cellpadding=\"0\" cellspacing=\"0\" >");
            ChannelHTML.Append("<tr>");
            // Custom header markup is inserted unencoded, while the fallback ChannelName is
            // HTML-encoded.
            if (this.ChannelHeaderHTML != null && ChannelHeaderHTML.Length > 0)
            {
                ChannelHTML.Append("<td class=\"ChannelSectionHeader\" >" + ChannelHeaderHTML + "</td>");
            }
            else
            {
                ChannelHTML.Append("<td class=\"ChannelSectionHeader\" >" +
                HttpUtility.HtmlEncode(ChannelName) + "</td>");
            }
            ChannelHTML.Append("</tr>");
            ChannelHTML.Append("</table>");
            ChannelHTML.Append("</td>");
            ChannelHTML.Append("<td>");
            ChannelHTML.Append("<table class='IconTable'>");
            ChannelHTML.Append("<tr>");

            // Only CompleteWithoutIcons suppresses the icon cells; the icon table itself is still
            // emitted empty.
            if (ChannelRendition != ChannelRenditionMode.CompleteWithoutIcons)
            {
                // The refresh icon appears only in the Max frame.
                if (DivChannelDisplayState == "Max")
                {
                    ChannelHTML.Append("<td align=\"right\"><img id='Div_Channel_Refresh_" + UniqueID + "' src=\"/" + this.MyContextData.InputData.Standardparameters.TenantName + "/App_Themes/" + MyContextData.Cachemanger.AppThemeNameConstant + "/Images/" + "icon_Refresh_channel.gif" + "\" onclick=\"Javascript:RefreshChannel(this,'Div_Channel_Refresh_" + UniqueID + "','" + UniqueID + "','" + this.ChannelRefreshArgument + "');\" style=\"cursor:pointer\" Title= \"" + Localization.GetStringByPath("ALResource", this.MyContextData.InputData.Standardparameters.TenantName, this.MyContextData.InputData.Standardparameters.Language, "Refresh_Shared") + "\" /></td>");
                }
                // On the page with this ID the min/max and close icons are left out, while refresh
                // and edit remain.
                if (PageID.Equals("251567167958228") == false)
                {
                    ChannelHTML.Append("<td align=\"right\"><img id='Div_Channel_" + DivChannelDisplayState + "_" + UniqueID + "' src=\"/" + this.MyContextData.InputData.Standardparameters.TenantName + "/App_Themes/" + MyContextData.Cachemanger.AppThemeNameConstant + "/Images/" + "icon_" + ActionChannelDisplayState + "_channel.gif" + "\"  onclick=\"Javascript:" + ActionChannelDisplayState + "('Div_Channel_" + ActionChannelDisplayState + "_" + UniqueID + "','" + UniqueID + "');\" style=\"cursor:pointer\" Title=\"" + ImageTitle + "\" /></td>");
                }

                // The active edit icon opens the personalization URL built above, while the
                // disabled one has no click handler; both images are taken from the
                // culture-specific image folder.
                if (ChannelCanPersonalize == true)
                {
                    ChannelHTML.Append("<td align=\"right\"><img id='Div_Channel_Edit_" + UniqueID + "' src=\"/" + this.MyContextData.InputData.Standardparameters.TenantName + "/App_Themes/" + MyContextData.Cachemanger.AppThemeNameConstant + "/Images/" + MyContextData.Cachemanger.CultureNameConstant + "/" + "icon_edit_channel.gif" + "\" onclick=\"Javascript:ChannelEdit('Div_Channel_Edit_" + UniqueID + "','" + channelPersonalizationURL + "','" + ChannelType + "');\" style=\"cursor:pointer\" Title= \"" + Localization.GetStringByPath("ALResource", this.MyContextData.InputData.Standardparameters.TenantName, this.MyContextData.InputData.Standardparameters.Language, "Edit_Shared") + "\"/></td>");
                }
                else
                {
                    ChannelHTML.Append("<td align=\"right\"><img id='Div_Channel_Edit_" + UniqueID + "' src=\"/" + this.MyContextData.InputData.Standardparameters.TenantName + "/App_Themes/" + MyContextData.Cachemanger.AppThemeNameConstant + "/Images/" + MyContextData.Cachemanger.CultureNameConstant + "/" + "Icon_edit_channel_Disable.gif" + "\" /></td>");
                }

                // Close follows the same page rule as min/max: an active icon when removable,
                // otherwise a disabled image.
                if (PageID.Equals("251567167958228") == false)
                {
                    if (ChannelIsRemovable == true)
                    {
                        ChannelHTML.Append("<td align=\"right\"><img id='Div_Channel_Close_" + UniqueID + "' src=\"/" + this.MyContextData.InputData.Standardparameters.TenantName + "/App_Themes/" + MyContextData.Cachemanger.AppThemeNameConstant + "/Images/" + "icon_close_channel.gif" + "\" onclick=\"Javascript:Close('Div_Channel_Close_" + UniqueID + "','" + UniqueID + "');\" style=\"cursor:pointer\" Title= \"" + Localization.GetStringByPath("ALResource", this.MyContextData.InputData.Standardparameters.TenantName, this.MyContextData.InputData.Standardparameters.Language, "CloseBtn_Shared") + "\" /></td>");
                    }
                    else
                    {
                        ChannelHTML.Append("<td align=\"right\"><img id='Div_Channel_Close_" + UniqueID + "' src=\"/" + this.MyContextData.InputData.Standardparameters.TenantName + "/App_Themes/" + MyContextData.Cachemanger.AppThemeNameConstant + "/Images/" + "Icon_close_channel_Disable.gif" + "\" /></td>");

                    }
                }
            }
            ChannelHTML.Append("</tr>");
            ChannelHTML.Append("</table>");
            ChannelHTML.Append("</td>");
            ChannelHTML.Append("</tr>");
            ChannelHTML.Append("</table>");
            ChannelHTML.Append("</td>");
            ChannelHTML.Append("</tr>");
            //Append the Contents Only if the Display State is "Max" for that Channel
            if (DivChannelDisplayState == "Max")
            {
                // Body row, emitted only for the Max frame, so a minimized channel carries the
                // header and message but no content.
                ChannelHTML.Append("<tr>");
                ChannelHTML.Append("<td class=\"Text\">");
                ChannelHTML.Append(ChannelBodyHTML);
                ChannelHTML.Append("</td>");
                ChannelHTML.Append("</tr>");
            }
            ChannelHTML.Append("<tr>");
            ChannelHTML.Append("<td>");
            // Every frame uses the same id MessagePlaceholder, so Complete mode writes it twice
            // per channel.
            ChannelHTML.Append("<div align=\"right\" class=\"ChannelMessageText\" id='MessagePlaceholder'>" + ChannelMessage + "</div>");
            ChannelHTML.Append("</td>");
            ChannelHTML.Append("</tr>");
            ChannelHTML.Append("</table>");
            ChannelHTML.Append("</div>");
        }

        /// <summary>
        /// Sets the Rendition of the Channel.
        /// By default the Rendition of the Channel would be complete.
        /// </summary>
        /// <param name="RenditionType"></param>
        private void SetChannelRendition(string RenditionType)
        {
            // The match ignores case, so "onlycontents" and "OnlyContents" are the same; a null
            // argument would throw here.
            switch (RenditionType.ToUpper())
            {
                case ("COMPLETE"):
                    {
                        this.ChannelRendition = ChannelRenditionMode.Complete;
                        break;
                    }
                case ("COMPLETEWITHOUTICONS"):
                    {
                        this.ChannelRendition = ChannelRenditionMode.CompleteWithoutIcons;
                        break;
                    }
                case ("ONLYCONTENTS"):
                    {
                        this.ChannelRendition = ChannelRenditionMode.OnlyContents;
                        break;
                    }
                case ("XMLDATA"):
                    {
                        this.ChannelRendition = ChannelRenditionMode.XmlData;
                        break;
                    }
                // Unrecognized values leave the current rendition untouched rather than resetting
                // it to Complete.
                default:
                    {
                        break;
                    }
            }

        }

        /// <summary>
        /// This methods process the SearchInput node to the current Channel Generation
        /// </summary>
        /// <param name="SearchInputNode">Input node</param>
        /// <param name="SearchInput">Out put search xml</param>
        public void ProcessSearchInputParameters(ref XmlNode SearchInputNode, out String SearchInput)
        {
            // Prepares a search request in place and returns it as a string: it sets the
            // result-size limit, drops an empty sort list, fills filter values from
            // additional-info parameters, adds session details and, in personalization mode,
            // substitutes the login user. SearchInput stays null when SearchInputNode is null.
            XmlNode FilterlistNode = null;
            XmlNode NewNode = null;
            XmlNode MaxResultNode = null;
            XmlNode SortNode = null;
            string SName = null;
            string RName = null;
            int IndexPos;
            string SessionInfoXml = null;
            MaxResultNode = null;
            SortNode = null;
            SearchInput = null;

            if (SearchInputNode != null)
            {
                //Add 10 Results to Cache Max Result allowed to Search
                MaxResultNode = SearchInputNode.SelectSingleNode("MAXRESULTSIZE");
                // The MAXRESULTSIZE element is created when missing, so the limit is always
                // written.
                if (MaxResultNode == null)
                {
                    MaxResultNode = SearchInputNode.OwnerDocument.CreateElement("MAXRESULTSIZE");
                    SearchInputNode.AppendChild(MaxResultNode);
                }
                // Example: with MaxResultAllowed of 100 the element text becomes "110".
                MaxResultNode.InnerText = Convert.ToString(MyContextData.Cachemanger.MaxResultAllowed + 10);

                SortNode = SearchInputNode.SelectSingleNode("TARGETENTITY/SORTLIST/SORTEXPRESSION/COLUMNNAME");
                if (SortNode != null)
                {
                    // A sort list whose first column name is empty is removed entirely so the
                    // search runs without sorting.
                    if (SortNode.InnerText == "")
                    {
                        SearchInputNode.SelectSingleNode("TARGETENTITY/SORTLIST").ParentNode.RemoveChild(SearchInputNode.SelectSingleNode("TARGETENTITY/SORTLIST"));
                    }
                }
                //Update the Input Xml with Additional Parameters
                if (AdditionalInfoNode != null && AdditionalInfoNode.SelectSingleNode("Params") != null)
                {
                    // The first FILTERLIST anywhere in the document receives the parameter values.
                    FilterlistNode = SearchInputNode.SelectSingleNode("//FILTERLIST");
                    // Each child element name has the form prefix.relation.expression; only the
                    // last two dot-separated parts are used.
                    foreach (XmlNode CNode in AdditionalInfoNode.SelectSingleNode("Params").ChildNodes)
                    {
                        // IndexPos must be above zero, so names with no dot or starting with a dot
                        // are skipped.
                        IndexPos = CNode.Name.LastIndexOf(".");
                        if (IndexPos > 0)
                        {
                            RName = CNode.Name.Substring(0, IndexPos);

                            // Example: "A.B.Total" gives RName "A.B" and SName "Total"; the next
                            // step cuts RName to "B".
                            SName = CNode.Name.Substring(IndexPos + 1, CNode.Name.Length - IndexPos - 1);

                            // Keeps only the segment after the last remaining dot; "B" with no dot
                            // stays as it is.
                            IndexPos = RName.LastIndexOf(".");
                            if (IndexPos > 0)
                                RName = RName.Substring(IndexPos + 1);

                            //RName contains SID and SName have Entity Name or Expression Name
                            if (FilterlistNode.SelectSingleNode("FILTER/RELATIONSHIPNAME") == null)
                            {
                                // Without relationship names, filters are matched on expression
                                // text alone, so the first filter with that expression wins.
                                NewNode = FilterlistNode.SelectSingleNode("FILTER[EXPRESSION/text()='" + SName + "']");
                            }
                            else
                            {
                                // When filters carry relationship names, both the expression and
                                // the relationship must match.
                                NewNode = FilterlistNode.SelectSingleNode("FILTER[(EXPRESSION/text()='" + SName + "') and (RELATIONSHIPNAME/text()='" + RName + "')]");
                            }

                            if (NewNode != null)
                            {
                                // Only existing filters are updated; a parameter with no matching
                                // filter is ignored, and the matched filter must have an
                                // EXPRESSIONVALUE child.
                                NewNode.SelectSingleNode("EXPRESSIONVALUE").InnerText = CNode.InnerText;
                            }
                        }
                    }
                }
                // Add Login credentials to search XML                
                SessionInfoXml = "<SESSIONINFO Language=\"" + MyContextData.InputData.Standardparameters.Language + "\" TenantName=\"" + MyContextData.InputData.Standardparameters.TenantName +
                                        "\" UserID=\"" + MyContextData.InputData.Standardparameters.UserID + "\" SessionID=\"" + MyContextData.InputData.Standardparameters.SessionID +
                                        "\" />";
                // The SESSIONINFO element is inserted before every closing SEARCH tag, so nothing
                // is added if the root has another name. In personalization mode, meaning a
                // PERSONALIZATION element or an IsPersonalizationMode attribute on CONFIGURATION,
                // every LoginUser placeholder is then replaced by the user ID.
                SearchInput = SearchInputNode.OuterXml.Replace("</SEARCH>", SessionInfoXml + "</SEARCH>");

                // Check for channel Personalization value
                if ((ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/PERSONALIZATION") != null) ||
                    ((XmlElement)ChannelDefinitionNode.SelectSingleNode("CONFIGURATION")).HasAttribute("IsPersonalizationMode"))
                {
                    // Replace the Pattern $ALLOGINUSERAL$ with the Login User ID

                    SearchInput = SearchInput.Replace(ChannelBase.LoginUser, MyContextData.InputData.Standardparameters.UserID);
                }
            }
        }

        /// <summary>
        /// Method to sort the Search output 
        /// </summary>
        /// <param name="SearchOutputXML"></param>
        /// <param name="DisplayColumnNode"></param>
        public void SortSearchOutPut(ref string SearchOutputXML, XmlNode DisplayColumnNode)
        {
            // Reorders the records in a search output string by the columns flagged SortOn='Yes'
            // and writes the result back into SearchOutputXML. The string is left unchanged when
            // it is empty, when DisplayColumnNode is null or when no column is flagged.
            StringBuilder SortedXML = null;
            XPathDocument xd = null;
            XPathNavigator nv = null;
            XPathNavigator nvd = null;
            XPathExpression exp = null;
            XPathExpression expd = null;            
            XPathNodeIterator iter = null;
            string SName = null;
            string CollectionName = null;
            string SRelation = null;
            string ConPath = null;
            string SortOrder = "";
            string Order = null;
            XmlNode node = null;
            string ParentEntityName = null;
            string NavPath = null;
            int dotPos = 0;
            bool DoSortOn = true;
            XmlSortOrder XMLSortOrder;
            XmlDataType XMLDateType;
            string DataType = null;


            // XPathDocument gives a read-only navigator, so the sorted output is built as a new
            // string, not edited in place.
            if (!string.IsNullOrEmpty(SearchOutputXML))
            {
                SortedXML = new StringBuilder(1000);
                xd = new XPathDocument(new StringReader(SearchOutputXML));
                nv = xd.CreateNavigator();
                if (DisplayColumnNode != null)
                {
                    DoSortOn = true;
                    // Sorting needs at least one flagged column under a related entity or related
                    // facet.
                    if ((DisplayColumnNode.SelectNodes("RelatedEntities/RelatedEntity/Column[@SortOn='Yes']").Count == 0) && (DisplayColumnNode.SelectNodes("RelatedFacets/RelatedFacet/Column[@SortOn='Yes']").Count == 0))
                        DoSortOn = false;
                    if (!DoSortOn) return;

                    nvd = DisplayColumnNode.CreateNavigator();
                    // Flagged columns are then read from the whole document, not only from those
                    // two sections.
                    if (nvd.Select("//Column[@SortOn='Yes']").Count > 0)
                    {
                        expd = XPathExpression.Compile("//Column[@SortOn='Yes']");
                        // Columns are visited in numeric SortNumber order, so SortNumber 1 becomes
                        // the primary key, 2 the secondary, and so on.
                        expd.AddSort("@SortNumber", XmlSortOrder.Ascending, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XmlDataType.Number);

                        iter = nvd.Select(expd);

                        // Example: ObjectName "CASE" gives CollectionName "CASECOLLECTION" and the
                        // path CASECOLLECTION/CASE, prefixed with SEARCHOUTPUTXML/ when the output
                        // has that root.
                        ConPath = ((XmlElement)DisplayColumnNode.SelectSingleNode("TargetObject")).GetAttribute("ObjectName", "");

                        CollectionName = ConPath + "COLLECTION";

                        if (nv.SelectSingleNode("SEARCHOUTPUTXML") != null)
                            exp = XPathExpression.Compile("SEARCHOUTPUTXML/" + CollectionName + "/" + ConPath);
                        else
                            exp = XPathExpression.Compile(CollectionName + "/" + ConPath);

                        // Each AddSort call appends a lower-priority key to exp, so the order of
                        // these calls sets the sort precedence.
                        while (iter.MoveNext())
                        {
                            SName = iter.Current.GetAttribute("Name", "");
                            SortOrder = iter.Current.GetAttribute("SortOrder", "");
                            DataType = iter.Current.GetAttribute("DataType", "");
                            // Converts the column's DataType and SortOrder attributes into the
                            // data type and direction for XPath sorting.
                            getSortDetails(DataType, SortOrder, out XMLDateType, out XMLSortOrder);

                            Order = iter.Current.GetAttribute("Order", "");

                            // The column is looked up again by its Order attribute anywhere in the
                            // owner document; its parent element supplies the entity name and
                            // navigation path.
                            node = DisplayColumnNode.SelectSingleNode("//Column[@Order='" + Order + "']");
                            if (node != null)
                            {
                                ParentEntityName = ((XmlElement)node.ParentNode).GetAttribute("ObjectName");
                                NavPath = ((XmlElement)node.ParentNode).GetAttribute("NavigationPath");
                                // A navigation path containing a dot means the value sits under a
                                // related entity inside each record.
                                dotPos = NavPath.IndexOf(".");
                                if (dotPos > -1)
                                {
                                    // Example: NavigationPath "Case.Owner" with parent "USER" and
                                    // SName "NAME" sorts on Owner/USER/NAME.
                                    SRelation = NavPath.Substring(dotPos + 1) + "/" + ParentEntityName + "/";

                                    switch (DataType)
                                    {
                                        // A date is sorted as six numeric keys from YEAR down to
                                        // SECOND, so records with the same year fall back to
                                        // month, then day, and so on.
                                        case "DATETIME":
                                            exp.AddSort(SRelation + SName + "/" + "YEAR", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SRelation + SName + "/" + "MONTH", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SRelation + SName + "/" + "DAY", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SRelation + SName + "/" + "HOUR", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SRelation + SName + "/" + "MINUTE", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SRelation + SName + "/" + "SECOND", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            break;
                                        // Currency values are sorted by their numeric AMOUNT
                                        // child.
                                        case "CURRENCY":
                                            exp.AddSort(SRelation + SName + "/" + "AMOUNT", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            break;
                                        // Other types sort directly on the column element, as text
                                        // or number according to getSortDetails.
                                        default:
                                            exp.AddSort(SRelation + SName, XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Same key building as above, with paths relative to the
                                    // record itself.
                                    switch (DataType)
                                    {
                                        case "DATETIME":
                                            exp.AddSort(SName + "/" + "YEAR", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SName + "/" + "MONTH", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SName + "/" + "DAY", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SName + "/" + "HOUR", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SName + "/" + "MINUTE", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            exp.AddSort(SName + "/" + "SECOND", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            break;
                                        case "CURRENCY":
                                            exp.AddSort(SName + "/" + "AMOUNT", XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            break;
                                        default:
                                            exp.AddSort(SName, XMLSortOrder, XmlCaseOrder.None, Thread.CurrentThread.CurrentUICulture.ToString(), XMLDateType);
                                            break;
                                    }
                                }
                            }
                        }

                        // Only the selected records are copied out, wrapped in the collection
                        // element, so other content of the original output is not carried over.
                        iter = nv.Select(exp);
                        SortedXML.AppendFormat("<{0}>", CollectionName);

                        foreach (XPathNavigator t in iter)
                        {
                            SortedXML.Append(t.OuterXml);
                        }
                        SortedXML.AppendFormat("</{0}>", CollectionName);

                        // The SEARCHOUTPUTXML root is restored when the input had one, keeping the
                        // same shape for callers.
                        if (nv.SelectSingleNode("SEARCHOUTPUTXML") != null)
                        {
                            SortedXML.Insert(0, "<SEARCHOUTPUTXML>");
                            SortedXML.Append("</SEARCHOUTPUTXML>");
                        }
                        SearchOutputXML = SortedXML.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// DATETIME, INTEGER, CURRENCY and FLOAT compare as numbers and every other type as text.
        /// Direction matches "ASC" or "DESC" exactly, case included, and anything else, empty too,
        /// sorts ascending.
        /// </summary>
        private void getSortDetails(string DataType, string SortOrder, out XmlDataType objXmlDataType, out XmlSortOrder objXmlSortOrder)
        {

            switch (DataType)
            {
                case "DATETIME":
                case "INTEGER":
                case "CURRENCY":
                case "FLOAT":
                    objXmlDataType = XmlDataType.Number;
                    break;
                default:
                    objXmlDataType = XmlDataType.Text;
                    break;
            }

            switch (SortOrder)
            {

                case "ASC":
                    objXmlSortOrder = XmlSortOrder.Ascending;
                    break;
                case "DESC":
                    objXmlSortOrder = XmlSortOrder.Descending;
                    break;
                default:
                    objXmlSortOrder = XmlSortOrder.Ascending;
                    break;
            }
        }
        /// <summary>
        /// To pull files to search node if any files in search output node are there 
        /// </summary>
        /// <param name="iSearchOutputDoc"></param>
        public void PrepareFileinputXml(XmlDocument iSearchOutputDoc)
        {
            // Xml to contain all file paths from search output
            XmlDocument FileInputXmlDocument = null;
            // In MULTI installation mode (case ignored), copies the required FILESYSTEM nodes into
            // a ChannelNode element carrying this channel's ID and adds it to the context output
            // as "ChannelFiles", then pulls files from the media server only on a solution
            // machine. In any other mode it only pulls files.
            XmlNode FilesNode = null;

            //Check for multi mode and return the file system nodes in iSearchOutputDoc to ContextData.Ouput Data
            //It would then be utilised by the processor as a Channel File Params node and while delivering 
            //the dashboard above node would be utilised for replacing the input
            if (MyContextData.Cachemanger.InstallationMode.ToUpper() == "MULTI")
            {
                // A null output document leaves FilesNode null, so nothing is added to the output.
                if (iSearchOutputDoc != null)
                {
                    FileInputXmlDocument = new XmlDocument();
                    #region Add Files to File input xml
                    FilesNode = FileInputXmlDocument.CreateElement("ChannelNode");

                    ((XmlElement)FilesNode).SetAttribute("ID", ChannelID);

                    // A FILESYSTEM node counts as required unless its FileRequired is "No"; the
                    // not() branch covers a missing FileRequired, where the != test alone would be
                    // false.
                    foreach (XmlNode FSNode in iSearchOutputDoc.SelectNodes(@"//FILESYSTEM[FileRequired !='No' or (not (FileRequired))]"))
                    {
                        FilesNode.AppendChild(FileInputXmlDocument.ImportNode(FSNode, true));
                    }
                    #endregion File inputs to FileInput Xml
                }

                // An empty ChannelNode is not added, so "ChannelFiles" appears only when at least
                // one file node was found.
                if (FilesNode != null && FilesNode.ChildNodes.Count > 0)
                {
                    this.MyContextData.OutputData.Add("ChannelFiles", FilesNode);
                }

                FileInputXmlDocument = null;
                // A MULTI installation pulls files only on a solution machine; other modes pull
                // every time.
                if (ALCommon.GetInstallationDetails().IsSolutionMachine)
                {
                    PullFilesFromMediaServer(iSearchOutputDoc);
                }
            }
            else
            {
                PullFilesFromMediaServer(iSearchOutputDoc);
            }
        }

        /// <summary>
        /// Fetches each file marked ONMEDIASERVER TRUE inside a required FILESYSTEM node. This runs
        /// only when the media server is activated for the tenant, is not installed locally and the
        /// SHAREDDRIVEROOT app setting is null or empty.
        /// </summary>
        private void PullFilesFromMediaServer(XmlDocument iSearchOutputDoc)
        {
            string ErrorXml = null;
            MediaServerOperations MSOperations = null;
            XmlNode FSNode = null;

            if (iSearchOutputDoc != null && ALCommon.IsMediaServerActivated(MyContextData.InputData.Standardparameters.TenantName) &&
                !ALCommon.IsMediaServerInstalled() && string.IsNullOrEmpty(ConfigurationManager.AppSettings["SHAREDDRIVEROOT"]))
            {
                // The user ID must parse as an unsigned 32-bit number, or Convert.ToUInt32 throws
                // before any file is pulled.
                MSOperations = new MediaServerOperations(Convert.ToUInt32(this.MyContextData.InputData.Standardparameters.UserID), this.MyContextData.InputData.Standardparameters.Language, this.MyContextData.InputData.Standardparameters.TenantName);
                foreach (XmlNode FNode in iSearchOutputDoc.SelectNodes(@"//FILESYSTEM[FileRequired !='No' or (not (FileRequired))]/FILE[ONMEDIASERVER/text()='TRUE']"))
                {
                    FSNode = FNode;
                    // The FILE node is passed by reference through a local because a foreach
                    // variable cannot be passed by ref.
                    ErrorXml = MSOperations.PullFileFromMediaServer(ref FSNode);
                    // Each failed pull is recorded through PrepareError and the loop goes on with
                    // the remaining files.
                    if (ErrorXml != null)
                        PrepareError(null, ErrorXml, "PrepareFileinputXml");
                }
            }
        }
        /// <summary>
        /// Prepares a XML Error document for the exception / input xml and trace the event
        /// </summary>
        /// <param name="ExcepObj"></param>
        /// <param name="ErrorXml"></param>
        /// <param name="FunctionName"></param>
        public void PrepareError(Exception ExcepObj, string ErrorXml, string FunctionName)
        {
            // Builds a new error collection for this channel and makes it the current ErrorXML. An
            // exception is converted to XML and logged to the tenant's error log first. Note that
            // the ErrorXml parameter and the ErrorXML field are different values.
            string ExceptionXML = null;
            ALEngineError MyErrorColl = null;
            MyErrorColl = new ALEngineError();
            // With only an error string and no exception, nothing goes to the error log; the entry
            // is still built and traced.
            if (ExcepObj != null)
            {
                ExceptionXML = ALEngineError.PrepareExceptionXML(ExcepObj);
                //Log the error
                ExceptionTracing.LogError(MyContextData.InputData.Standardparameters.TenantName, ExceptionXML);
            }
            // The error code is the channel type in upper case plus "_CHANNEL_FAILED"; for type
            // "List" this gives "LIST_CHANNEL_FAILED".
            MyErrorColl.AppendError(this.ChannelType.ToUpper() + "_CHANNEL_FAILED", this.GetType().ToString(), FunctionName, ExcepObj, ErrorXml);
            ExceptionXML = MyErrorColl.ErrorCollectionXML;
            // A value already in the ErrorXML field is appended as a second entry before the field
            // is overwritten, so earlier errors are carried into the new collection.
            if (ErrorXML != null)
            {
                MyErrorColl.AppendError(this.ChannelType.ToUpper() + "_CHANNEL_FAILED", this.GetType().ToString(), FunctionName, ExcepObj, ErrorXML);
                ExceptionXML = MyErrorColl.ErrorCollectionXML;
            }
            //Log the Trace
            ExceptionTracing.TraceLog(ExceptionXML, FunctionName, this.MyContextData.InputData.Standardparameters.TenantName, DateTime.Now);
            //Set the return parameters       
            ErrorXML = ExceptionXML;
        }

        /// <summary>
        /// Delegates list rendering to ListRendition with this channel as owner, then runs the file
        /// preparation for the same search output.
        /// </summary>
        public void RenderListHML(XmlNode iConfigurationNode, XmlDocument iSearchOutputDoc, ref StringBuilder HTML)
        {
            // A new renderer is created per call, so no rendering state is kept between calls.
            ListRendition ODataRenditionObj = new ListRendition(this);
            ODataRenditionObj.RenderListHML(iConfigurationNode, iSearchOutputDoc, ref HTML);
            // File preparation runs after rendering and may add "ChannelFiles" to the context
            // output or pull files from the media server.
            PrepareFileinputXml(iSearchOutputDoc);
        }

        /// <summary>
        /// Delegates chart rendering to ChartRendition; unlike the list path, no file preparation
        /// follows.
        /// </summary>
        public void RenderFlexChart(XmlNode iConfigurationNode, XmlDocument iSearchOutputDoc, ref StringBuilder HTML)
        {
            ChartRendition ODataRenditionObj = new ChartRendition(this);
            ODataRenditionObj.RenderFlexChart(iConfigurationNode, iSearchOutputDoc, ref HTML);
        }

        
    }
}
