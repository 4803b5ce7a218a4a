/*
 * Combines two PDF resource dictionaries into a new one, category by category; entries from the
 * first argument take precedence over the second. Callers layer a page's resources over its
 * ancestors', and an appearance stream's over its page's.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
    class ResourceMerger
    {
        /// <summary>
        /// Each call returns a new dictionary holding only the eight listed categories; other keys
        /// of either input are not carried over. Example: page /Font {F1: A} and inherited /Font
        /// {F1: B, F2: C} give /Font {F1: A, F2: C}.
        /// </summary>
        public static PdfDictionary MergeResources(PdfDictionary pageResource, PdfDictionary inheritedResource)
        {
            PdfDictionary newResources = new PdfDictionary();
            MergeCategory("/Font", newResources, pageResource);
            MergeCategory("/XObject", newResources, pageResource);
            MergeCategory("/ExtGState", newResources, pageResource);
            MergeCategory("/Shading", newResources, pageResource);
            MergeCategory("/Pattern", newResources, pageResource);
            MergeCategory("/ProcSet", newResources, pageResource);
            MergeCategory("/Properties", newResources, pageResource);
            MergeCategory("/ColorSpace", newResources, pageResource);
            MergeCategory("/Font", newResources, inheritedResource);
            MergeCategory("/XObject", newResources, inheritedResource);
            MergeCategory("/ExtGState", newResources, inheritedResource);
            MergeCategory("/Shading", newResources, inheritedResource);
            MergeCategory("/Pattern", newResources, inheritedResource);
            MergeCategory("/ProcSet", newResources, inheritedResource);
            MergeCategory("/Properties", newResources, inheritedResource);
            MergeCategory("/ColorSpace", newResources, inheritedResource);
            return newResources;
        }

        private static void MergeCategory(string name, PdfDictionary resources, PdfDictionary sourceResources)
        {
            // Nothing is added when the source is null or lacks this category.
            if (sourceResources == null || sourceResources[name] == null)
                return;
            PdfDictionary innerRes = resources.GetSubDictionary(name, null);
            if (innerRes == null)
            {
                innerRes = new PdfDictionary();
                resources.SetDictionaryValue(name, innerRes);
            }
            sourceResources = sourceResources.GetSubDictionary(name, null);
            if (sourceResources != null)
            {
                // Keys already present are left alone, so the first value merged for a name keeps
                // its place.
                string[] keys = sourceResources.GetKeys();
                foreach (string s1 in keys)
                    if (innerRes[s1] == null)
                        innerRes[s1] = sourceResources[s1];
            }
        }
    }
}
