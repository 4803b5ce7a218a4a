/*
 * Keeps a list of optional content groups in step with a PDF array of their dictionaries, so each
 * insert, replace, remove and clear on the list is applied to the array too. The dictionary
 * constructor wraps the existing /OCGs entries and creates the array when it is absent.
 */
using System;
using bl = GARSALIX.Components.PDFEngine.PDFObjects;
using System.Collections.ObjectModel;
using GARSALIX.Components.PDFView4NET;
namespace OptionalContentModel
{
internal class OcgList:Collection<OptionalContentGroup>
{
private bl::PdfArray ocgArray;
internal OcgList()
{
ocgArray=new bl::PdfArray();
}
internal OcgList(bl::PdfDictionary ocProperties)
{
ocgArray=ocProperties["/OCGs"] as bl::PdfArray;
if(ocgArray==null)
{
ocgArray=new bl::PdfArray();
ocProperties["/OCGs"]=ocgArray;
}
for(int i=0;i<ocgArray.Length;i++)
{
bl::PdfStreamObject ocgObject=ocgArray[i] as bl::PdfStreamObject;
if(ocgObject!=null)
{
OptionalContentGroup group=new OptionalContentGroup(ocgObject);
group.SetVisible(true);
// Calls the base directly, so the group joins only the list, because its object is already in the
// array.
base.InsertItem(Count,group);
}
}
}

internal bl::PdfArray GetOcgArray()
{
return ocgArray;
}
internal void SetOcgArray(bl::PdfArray value)
{
ocgArray=value;
}
protected override void InsertItem(int index,OptionalContentGroup item)
{
if(this.IndexOf(item)==-1)
{
base.InsertItem(index,item);
}
if(ocgArray.IndexOf(item.GetGroupDictionary())==-1)
{
ocgArray.InsertAt(index,item.GetGroupDictionary());
}
}
protected override void SetItem(int index,OptionalContentGroup item)
{
base.SetItem(index,item);
ocgArray[index]=item.GetGroupDictionary();
}
protected override void RemoveItem(int index)
{
base.RemoveItem(index);
ocgArray.RemoveAt(index);
}
protected override void ClearItems()
{
base.ClearItems();
ocgArray.Clear();
}
internal OptionalContentGroup FindItem(bl::PdfStreamObject ocgObject)
{
OptionalContentGroup group=null;
int iPos=ocgArray.IndexOf(ocgObject);
// Finds the object's position in the array and returns the group at that same position in the
// list, or null when the object is not there.
if(iPos!=-1)group=this[iPos];
return(group);
}
}
}
