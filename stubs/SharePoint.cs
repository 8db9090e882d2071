// A plain stand-in for the SharePoint host: only what PWAPart uses of it, enough for the part to build and run.
using System;
using System.Web.UI;

namespace Microsoft.SharePoint.Utilities
{
	internal class Placeholder
	{
	}
}

namespace Microsoft.SharePoint.WebPartPages
{
	public enum Storage
	{
		Shared
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class WebPartStorageAttribute : Attribute
	{
		public WebPartStorageAttribute(Storage storage)
		{
		}
	}

	/// <summary>
	/// Resource ids that the host's tool pane gives to the part's LoadResource for the text.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class ResourcesAttribute : Attribute
	{
		public ResourcesAttribute(string nameResID, string categoryResID, string descriptionResID)
		{
			NameResID = nameResID;
			CategoryResID = categoryResID;
			DescriptionResID = descriptionResID;
		}

		public string NameResID { get; }
		public string CategoryResID { get; }
		public string DescriptionResID { get; }
	}

	public class WebPart : Control
	{
		public string Caption { get; set; }
		public string Description { get; set; }
		public Guid StorageKey { get; } = Guid.NewGuid();

		public virtual string LoadResource(string id)
		{
			return null;
		}

		protected virtual void RenderWebPart(HtmlTextWriter output)
		{
		}

		protected override void Render(HtmlTextWriter writer)
		{
			RenderWebPart(writer);
		}
	}
}
