/*
 * A configurable web part that embeds one of several server pages in an iframe, chosen by a shared
 * view-type setting and built from a shared base URL and project number. The constructor loads the
 * assembly's resources and hooks PreRender. At PreRender, SetTitleText uses the enum's numeric
 * value to pick the caption and description keys. RenderWebPart then writes either an iframe for
 * the chosen view or, when no type is set, a link that opens the properties tool pane.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Xml.Serialization;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;


namespace PWA
{
	/// <summary>
	/// Sets the XML namespace under which the part and its properties are serialized.
	/// </summary>
	[XmlRoot(Namespace="urn:PWAPart")]
	[DefaultProperty("Text"), 
	Guid("FC1514E1-38B3-4fa5-8FB8-E33F5B2B4A1F"),
	ToolboxData("<{0}:PWAPart runat=server></{0}:PWAPart>")]
	public class PWAPart : Microsoft.SharePoint.WebPartPages.WebPart
	{
		/// <summary>
		/// The declared order gives each member its numeric value, which indexes aWebPartCaps and
		/// aWebPartDescs, so any new member must be added at the same position in both arrays.
		/// </summary>
		public enum eWebPartType
		{
			[Resources("", "", "PWAPart_WebPartType_None")]
			None,
			[Resources("", "", "PWAPart_WebPartType_Analyze")]
			Analyze,
			[Resources("", "", "PWAPart_WebPartType_Assign")]
			Assign,
			[Resources("", "", "PWAPart_WebPartType_PortView")]
			PortView,
			[Resources("", "", "PWAPart_WebPartType_Projects")]
			Projects,
			[Resources("", "", "PWAPart_WebPartType_Tasks")]
			Tasks,
			[Resources("", "", "PWAPart_WebPartType_Updates")]
			Updates
		}

		eWebPartType _WebPartType;
		string _sPWAURL;
		int _iProjID;

		ResourceManager PWAResMgr;
		/// <summary>
		/// Position must match eWebPartType. For example, Tasks is value 5, which picks
		/// "PWAPart_Caption_Tasks" here and "PWAPart_Desc_Tasks" in aWebPartDescs.
		/// </summary>
		string[] aWebPartCaps ={"PWAPart_Caption_None","PWAPart_Caption_Analyze","PWAPart_Caption_Assign","PWAPart_Caption_PortView","PWAPart_Caption_Projects","PWAPart_Caption_Tasks","PWAPart_Caption_Updates"};
		string[] aWebPartDescs ={"PWAPart_Desc_None","PWAPart_Desc_Analyze","PWAPart_Desc_Assign","PWAPart_Desc_PortView","PWAPart_Desc_Projects","PWAPart_Desc_Tasks","PWAPart_Desc_Updates"};

		
		public PWAPart()
		{
			// Reads the "PWA.PWAPart" resource set from this assembly; LoadResource reads every
			// string through it.
			PWAResMgr = new ResourceManager("PWA.PWAPart", Assembly.GetExecutingAssembly());
			// PreRender comes before rendering, so the caption and description reflect the type
			// set for this request.
			this.PreRender += new EventHandler(SetTitleText);

			_WebPartType = eWebPartType.None;
			_sPWAURL = "";
			_iProjID = 0;
		}


		[DefaultValue(eWebPartType.None), 
		WebPartStorage(Storage.Shared), 
		Resources("PWAPart_Property_WebPartType_Name","PWAPart_Category_Text","PWAPart_Property_WebPartType_Desc")]
		public eWebPartType WebPartType
		{
			get { return _WebPartType; }
			set { _WebPartType = value; }
		}

		[DefaultValue(""), 
		WebPartStorage(Storage.Shared),
		Resources("PWAPart_Property_PWAURL_Name", "PWAPart_Category_Text", "PWAPart_Property_PWAURL_Desc")]
		public string PWAURL
		{
			get { return _sPWAURL; }
			// Ensures a trailing slash so the relative page paths in RenderWebPart join cleanly:
			// "pwa" becomes "pwa/", and "pwa/" stays unchanged.
			set { _sPWAURL = value + (value.EndsWith("/") ? "" : "/"); }
		}

		[DefaultValue(0), 
		WebPartStorage(Storage.Shared), 
		Resources("PWAPart_Property_ProjID_Name","PWAPart_Category_Text","PWAPart_Property_ProjID_Desc")]
		public int ProjID
		{
			get { return _iProjID; }
			set { _iProjID = value; }
		}

		void SetTitleText(Object sender, EventArgs e)  
		{
			// Casts the enum to an int and uses it as an array index, which relies on the matching
			// order above.
			this.Caption = LoadResource(aWebPartCaps[(int) _WebPartType]);
			this.Description = LoadResource(aWebPartDescs[(int) _WebPartType]);
		}

		public override string LoadResource(string strId)
		{
			// Looks the key up for the current UI culture and returns null if no resource has that
			// key.
			return PWAResMgr.GetString(strId);
		}

		protected override void RenderWebPart(HtmlTextWriter output)
		{
			// Encodes the URL once so that quotes or ampersands in it cannot break out of the src
			// attribute of the iframe below.
			string sPWAURL = HttpUtility.HtmlAttributeEncode(_sPWAURL);

			switch(_WebPartType)
			{
				case eWebPartType.None:
					// Uses StorageKey so the tool pane link opens the properties of this
					// particular part instance.
					output.Write("This Project Web Access Web Part has not yet been configured.  Please <a href=\"?ToolPaneView=1&wpid=" + this.StorageKey + "\">Click Here</a> to display the properties toolpane for this web part.  You can then select what information to view in this web part, as well as define the path for the Project Server and the Project ID.");
					break;

				case eWebPartType.Analyze:
					output.Write ("<iframe src=\"" + sPWAURL + "Views/VisionView.asp?SimpleUI=77&NoSaveLinkBtn=1\" width=100% height=100%></iframe>");
					break;

				case eWebPartType.Assign:
					output.Write ("<iframe src=\"" + sPWAURL + "Views/WebclientView.asp?GanttView=0&AllTasks=0&SimpleUI=117\" width=100% height=100%></iframe>");
					break;

				case eWebPartType.PortView:
					output.Write ("<iframe src=\"" + sPWAURL + "Views/PortfolioView.asp?SimpleUI=125\" width=100% height=100%></iframe>");
					break;

				case eWebPartType.Projects:
					// Projects is the only view that passes ProjID, which defaults to 0 when not
					// set.
					output.Write ("<iframe src=\"" + sPWAURL + "Views/ProjectReport.asp?_projectID=" + _iProjID + "&SimpleUI=125\" width=100% height=100%></iframe>");
					break;

				case eWebPartType.Tasks:										    
					output.Write ("<iframe src=\"" + sPWAURL + "Tasks/TasksPage.asp?GanttView=0&AllTasks=0&SimpleUI=109\" width=100% height=100%></iframe>");
					break;

				case eWebPartType.Updates:
					output.Write ("<iframe src=\"" + sPWAURL + "Transactions/TaskTransactions.asp?GanttView=0&SimpleUI=109\" width=100% height=100%></iframe>");
					break;
			}
		}
	}
}
