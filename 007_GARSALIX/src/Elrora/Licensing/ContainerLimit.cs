/*
 * A licensed component that holds a collection of child limits and answers for them: IsGui,
 * IsRemote and IsTimeSensitive are true as soon as any child reports true, and disposing it
 * disposes each child. LoadXml and SaveXml turn each child into a "Limit" element under this
 * component's node, and back. The collection is created on first access and follows the license
 * into read-only mode.
 */
namespace Elrora.Licensing
{
  
  [System.Serializable]
  abstract class ContainerLimit : LicensedComponent
  {
    private LimitCollection _limits;

    protected ContainerLimit()
    {
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        foreach (LicensedComponent l in this.Limits)
          l.Dispose();
      }
      base.Dispose(disposing);
    }

    [System.ComponentModel.Browsable(false)]
    public LimitCollection Limits
    {
      get
      {
        if (this._limits == null)
          this._limits = new LimitCollection(this.License);

        // The read-only check runs on every access, so the collection becomes read-only on the
        // first access after the license turns read-only.
        if (this.License != null && this.License.IsReadOnly && !this._limits.IsReadOnly)
          this._limits.MakeReadOnly();

        return this._limits;
      }
    }

    public override bool IsGui
    {
      get
      {
        foreach (LicensedComponent l in this.Limits)
          if (l.IsGui)
            return true;

        return false;
      }
    }

    public override bool IsRemote
    {
      get
      {
        foreach (LicensedComponent l in this.Limits)
          if (l.IsRemote)
            return true;

        return false;
      }
    }

    public override bool IsTimeSensitive
    {
      get
      {
        foreach (LicensedComponent l in this.Limits)
          if (l.IsTimeSensitive)
            return true;

        return false;
      }
    }

    public override bool LoadXml(System.Xml.XmlNode node)
    {
      return this.LoadLimits(node, this.Name);
    }

    protected bool LoadLimits(System.Xml.XmlNode node, string limitName)
    {
      if (!this.CheckReadNode(node, limitName))
        return false;

      foreach (System.Xml.XmlNode child in node.SelectNodes("Limit"))
      {
        string type = null;
        LicensedComponent limit = null;

        // A "netType" attribute takes precedence over "type" when both are present.
        if (child.Attributes["netType"] == null)
          type = child.Attributes["type"].Value;
        else
          type = child.Attributes["netType"].Value;

        limit = LicensedComponent.CreateLimitFromType(type);

        // The license is set before LoadXml so the child can read it while loading; on the first
        // failure, limits added earlier stay in the collection.
        if (limit != null)
          limit.License = this.License;

        // Unsuccessful
        if (limit == null || !limit.LoadXml(child))
          return false;
        else
          this.Limits.Add(limit);
      }

      return true;
    }


    public override System.Xml.XmlNode SaveXml(System.Xml.XmlNode parent)
    {
      return this.SaveLimits(parent, this.Name);
    }

    protected System.Xml.XmlNode SaveLimits(System.Xml.XmlNode parent, string limitName)
    {
      System.Xml.XmlNode node = this.WriteXmlInternal(parent, limitName);

      foreach (LicensedComponent l in this.Limits)
      {
        System.Xml.XmlNode child = l.SaveXml(node);

        // Only limit types from a different assembly than LicensedComponent get "netType"; for
        // example, type Foo.Bar in assembly Ext is written as "Foo.Bar, Ext".
        if (l.GetType().Assembly.FullName != typeof(LicensedComponent).Assembly.FullName)
        {
          System.Xml.XmlAttribute netTypeAttr = parent.OwnerDocument.CreateAttribute("netType");
          netTypeAttr.Value = string.Format(System.Globalization.CultureInfo.InvariantCulture,
            "{0}, {1}", l.GetType().FullName, l.GetType().Assembly.GetName().Name);

          child.Attributes.Append(netTypeAttr);
        }
      }

      return node;
    }
  }
}
