// Does the host page's part and no more: sets the stored properties on a new PWAPart,
// runs it through a page for one request, and prints its title and HTML.
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using PWA;

class Program
{
	static void Main(string[] args)
	{
		PWAPart part = new PWAPart();
		if (args.Length > 0)
			part.WebPartType = (PWAPart.eWebPartType) Enum.Parse(typeof(PWAPart.eWebPartType), args[0]);
		if (args.Length > 1)
			part.PWAURL = args[1];
		if (args.Length > 2)
			part.ProjID = int.Parse(args[2]);

		Page page = new Page();
		page.Controls.Add(part);
		StringWriter html = new StringWriter();
		page.ProcessRequest(new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(html)));

		Console.WriteLine(part.Caption + ": " + part.Description);
		Console.WriteLine(html);
	}
}
