/*
 * Wraps the optional content properties dictionary. It gathers all groups, the default
 * configuration's /ON, /OFF and /Locked lists and the /Order tree, creating any entry that is
 * missing. Each list uses the array stored in the dictionary, so later changes to a list are
 * written into the document structure. Groups take their intent and lock state from the lists,
 * then get a visibility worked out from their view state and intent.
 */
using bl = GARSALIX.Components.PDFEngine.PDFObjects;
namespace OptionalContentModel
{
internal class OptionalContentConfig
{
private bl::PdfStreamObject properties;
private OcgList allOcgs;
private OcgList onOcgs;
private OcgList offOcgs;
private OcgList lockedOcgs;
private OcgOrderBuilder order;
internal OptionalContentConfig()
{
properties=new bl::PdfStreamObject();
allOcgs=new OcgList();
properties.GetDictionary()["/OCGs"]=allOcgs.GetOcgArray();
bl::PdfDictionary defaultConfig=new bl::PdfDictionary();
defaultConfig["/Name"]=new bl::PdfString("PDFView4NET.Optional.Content");
onOcgs=new OcgList();
defaultConfig["/ON"]=onOcgs.GetOcgArray();
offOcgs=new OcgList();
defaultConfig["/OFF"]=offOcgs.GetOcgArray();
lockedOcgs=new OcgList();
defaultConfig["/Locked"]=lockedOcgs.GetOcgArray();
properties.GetDictionary()["/D"]=defaultConfig;
order=new OcgOrderBuilder();
}

internal OptionalContentConfig(bl::PdfDictionary ocProperties)
{
properties=new bl::PdfStreamObject(ocProperties);
allOcgs=new OcgList(ocProperties);
bl::PdfDictionary defaultConfig;
defaultConfig=ocProperties.GetSubDictionary("/D",null);
if(defaultConfig==null)
{
defaultConfig=new bl::PdfDictionary();
ocProperties["/D"]=defaultConfig;
}
// Records whether /ON was missing. In that case every group is treated as On and added to the
// list, which also writes its dictionary into the new array.
bool onCreated=false;
bl::PdfArray onArray=defaultConfig["/ON"]as bl::PdfArray;
if(onArray==null)
{
onArray=new bl::PdfArray();
defaultConfig["/ON"]=onArray;
onCreated=true;
}
onOcgs=new OcgList();
onOcgs.SetOcgArray(onArray);
bl::PdfArray offArray=defaultConfig["/OFF"]as bl::PdfArray;
if(offArray==null)
{
offArray=new bl::PdfArray();
defaultConfig["/OFF"]=offArray;
}
offOcgs=new OcgList();
offOcgs.SetOcgArray(offArray);
bl::PdfArray lockedArray=defaultConfig["/Locked"]as bl::PdfArray;
if(lockedArray==null)
{
lockedArray=new bl::PdfArray();
defaultConfig["/Locked"]=lockedArray;
}
lockedOcgs=new OcgList();
lockedOcgs.SetOcgArray(lockedArray);
int i=0;
for(i=0;i<allOcgs.Count;i++)
{
if(onArray.IndexOf(allOcgs[i].GetGroupDictionary())!=-1||onCreated)
{
allOcgs[i].SetIntent(OcgIntent.On);
onOcgs.Add(allOcgs[i]);
}
// This check runs after the /ON check, so a group listed in both ends with intent Off while
// staying in onOcgs.
if(offArray.IndexOf(allOcgs[i].GetGroupDictionary())!=-1)
{
allOcgs[i].SetIntent(OcgIntent.Off);
offOcgs.Add(allOcgs[i]);
}
if(lockedArray.IndexOf(allOcgs[i].GetGroupDictionary())!=-1)
{
allOcgs[i].SetLocked(true);
lockedOcgs.Add(allOcgs[i]);
}
}
int j=0;
for(j=0;j<allOcgs.Count;j++)
{
// An explicit On view state wins; with Unchanged, the group is visible only when its intent is
// On.
allOcgs[j].SetVisible(allOcgs[j].GetViewState()==OcgViewState.On||(allOcgs[j].GetViewState()==OcgViewState.Unchanged&&allOcgs[j].GetIntent()==OcgIntent.On));
}
bl::PdfArray orderArray=defaultConfig["/Order"]as bl::PdfArray;
if(orderArray==null)
{
orderArray=new bl::PdfArray();
defaultConfig["/Order"]=orderArray;
}
// A missing /Order is stored as an empty array, which gives an empty tree.
order=new OcgOrderBuilder(orderArray,allOcgs);
}
internal OcgList GetAllOcgs()
{
return allOcgs;
}
}
}
