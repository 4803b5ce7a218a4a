/*
 * Turns an /Order array into a tree of nodes. Group references found in the list become group
 * nodes, strings become label nodes, and a nested array becomes the children of the node made just
 * before it.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
namespace OptionalContentModel
{
internal class OcgOrderBuilder
{
private OcgOrderNodeList nodes;
internal OcgOrderBuilder()
{
nodes=new OcgOrderNodeList();
}

internal OcgOrderBuilder(PdfArray orderArray,OcgList ocgs):this()
{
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
nodes.Add(node);
}
}
PdfString label=orderArray[i]as PdfString;
if(label!=null)
{
node=new OcgOrderNode(label.Value);
nodes.Add(node);
}
PdfArray subArray=orderArray[i]as PdfArray;
if(subArray!=null)
{
if(node!=null)
{
node.SetNodes(new OcgOrderNodeList(subArray,ocgs));
}
else
{
// With no earlier node, only the first node parsed from the nested array reaches the top level, so
// [[g1 g2]] yields one node, for g1.
OcgOrderNodeList subNodes=new OcgOrderNodeList(subArray,ocgs);
if(subNodes.Count>0)nodes.Add(subNodes[0]);
}
}
}
}
}
}
