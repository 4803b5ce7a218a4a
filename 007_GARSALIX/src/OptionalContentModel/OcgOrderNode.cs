/*
 * A node in the order tree holds either a label or a group, never both, because each setter
 * rejects null and clears the other field. Its children live in Nodes, which SetNodes replaces
 * whole.
 */
using System;
namespace OptionalContentModel
{
internal class OcgOrderNode
{
private string label;
private OptionalContentGroup group;
private OcgOrderNodeList nodes;
internal OcgOrderNode(OptionalContentGroup ocg)
{
SetGroup(ocg);
label=null;
nodes=new OcgOrderNodeList();
}

internal OcgOrderNode(string text)
{
SetLabel(text);
group=null;
nodes=new OcgOrderNodeList();
}

internal void SetLabel(string value){if(value==null)throw new System.ArgumentNullException("Label");label=value;group=null;}
internal void SetGroup(OptionalContentGroup value){if(value==null)throw new System.ArgumentNullException("Group");group=value;label=null;}
public OcgOrderNodeList Nodes{get{return nodes;}}
internal void SetNodes(OcgOrderNodeList value){nodes=value;}
}
}
