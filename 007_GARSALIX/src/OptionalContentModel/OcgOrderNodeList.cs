/*
 * Parses a nested /Order array into nodes the same way the builder does. Inserting a node that is
 * already present is ignored, using reference equality, since OcgOrderNode does not override
 * Equals.
 */
using System;
using System.Collections.ObjectModel;
using GARSALIX.Components.PDFEngine.PDFObjects;
namespace OptionalContentModel
{
internal class OcgOrderNodeList:Collection<OcgOrderNode>
{
internal OcgOrderNodeList()
{
}

internal OcgOrderNodeList(PdfArray orderArray,OcgList ocgs)
{
OcgOrderNodeList target=this;
OcgOrderNode node=null;
int i=0;
for(i=0;i<orderArray.Length;i++)
{
PdfStreamObject ocgObject=orderArray[i]as PdfStreamObject;
if(ocgObject!=null)
{
OptionalContentGroup group=ocgs.FindItem(ocgObject);
if(group!=null)
{
node=new OcgOrderNode(group);
target.Add(node);
}
}
PdfString label=orderArray[i]as PdfString;
if(label!=null)
{
node=new OcgOrderNode(label.Value);
target.Add(node);
// A string in the first position becomes a heading and later entries go under it, so ["Layers" g1
// g2] gives one label node with children g1 and g2.
if(i==0)target=node.Nodes;
}
PdfArray subArray=orderArray[i]as PdfArray;
// A nested array that comes before any node is dropped.
if(subArray!=null&&node!=null)
{
node.SetNodes(new OcgOrderNodeList(subArray,ocgs));
}
}
}
protected override void InsertItem(int index,OcgOrderNode item)
{
if(this.IndexOf(item)==-1)
{
base.InsertItem(index,item);
}
}
protected override void SetItem(int index,OcgOrderNode item)
{
base.SetItem(index,item);
}
protected override void RemoveItem(int index)
{
base.RemoveItem(index);
}
protected override void ClearItems()
{
base.ClearItems();
}
}
}
