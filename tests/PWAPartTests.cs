/*
 * These xUnit tests drive PWAPart through a real Page for one request and check its written HTML,
 * its Caption and Description, and that each tool-pane resource id loads text.
 */
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using Microsoft.SharePoint.WebPartPages;
using PWA;
using Xunit;

public class PWAPartTests
{
	// Runs the part through a page for one request, as the host does, and returns what it wrote.
	static string RunPage(PWAPart part)
	{
		Page page = new Page();
		page.Controls.Add(part);
		StringWriter html = new StringWriter();
		// ProcessRequest runs the control lifecycle; WebPart.Render calls RenderWebPart, and the
		// output lands in the StringWriter behind the HttpResponse.
		page.ProcessRequest(new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(html)));
		return html.ToString();
	}

	[Fact]
	public void UnconfiguredPartLinksToItsOwnToolPane()
	{
		PWAPart part = new PWAPart();
		string html = RunPage(part);
		Assert.Contains("not yet been configured", html);
		// StorageKey is a fresh Guid per WebPart instance, so the link must carry this part's own
		// key, followed by the closing quote.
		Assert.Contains("?ToolPaneView=1&wpid=" + part.StorageKey + "\"", html);
	}

	[Theory]
	[InlineData(PWAPart.eWebPartType.Analyze, "Views/VisionView.asp?SimpleUI=77&NoSaveLinkBtn=1")]
	[InlineData(PWAPart.eWebPartType.Assign, "Views/WebclientView.asp?GanttView=0&AllTasks=0&SimpleUI=117")]
	[InlineData(PWAPart.eWebPartType.PortView, "Views/PortfolioView.asp?SimpleUI=125")]
	[InlineData(PWAPart.eWebPartType.Tasks, "Tasks/TasksPage.asp?GanttView=0&AllTasks=0&SimpleUI=109")]
	[InlineData(PWAPart.eWebPartType.Updates, "Transactions/TaskTransactions.asp?GanttView=0&SimpleUI=109")]
	public void ViewWritesItsIframeUnderPWAURL(PWAPart.eWebPartType type, string page)
	{
		PWAPart part = new PWAPart { WebPartType = type, PWAURL = "http://localhost/p\"wa" };
		Assert.Equal("<iframe src=\"http://localhost/p&quot;wa/" + page + "\" width=100% height=100%></iframe>", RunPage(part));
	}

	[Fact]
	public void ProjectReportShowsTheProject()
	{
		PWAPart part = new PWAPart { WebPartType = PWAPart.eWebPartType.Projects, PWAURL = "http://localhost/pwa/", ProjID = 12 };
		Assert.Equal("<iframe src=\"http://localhost/pwa/Views/ProjectReport.asp?_projectID=12&SimpleUI=125\" width=100% height=100%></iframe>", RunPage(part));
	}

	[Theory]
	[InlineData(PWAPart.eWebPartType.None, "Project Web Access", "Shows a Project Web Access view once configured.")]
	[InlineData(PWAPart.eWebPartType.Tasks, "My Tasks", "Shows your tasks.")]
	public void TitleFollowsTheWebPartType(PWAPart.eWebPartType type, string caption, string description)
	{
		PWAPart part = new PWAPart { WebPartType = type };
		RunPage(part);
		Assert.Equal(caption, part.Caption);
		Assert.Equal(description, part.Description);
	}

	[Fact]
	public void EveryToolPaneIdHasItsText()
	{
		PWAPart part = new PWAPart();
		// Gathers ResourcesAttribute ids from PWAPart's public properties and the enum's fields,
		// drops empty ids and removes duplicates.
		var ids = typeof(PWAPart).GetProperties().Cast<System.Reflection.MemberInfo>()
			.Concat(typeof(PWAPart.eWebPartType).GetFields())
			.SelectMany(m => m.GetCustomAttributes(typeof(ResourcesAttribute), false).Cast<ResourcesAttribute>())
			.SelectMany(a => new[] { a.NameResID, a.CategoryResID, a.DescriptionResID })
			.Where(id => id != "").Distinct().ToList();
		// Adding an attributed property or enum value with new ids changes this count.
		Assert.Equal(14, ids.Count);
		Assert.All(ids, id => Assert.False(string.IsNullOrEmpty(part.LoadResource(id)), id));
	}
}
