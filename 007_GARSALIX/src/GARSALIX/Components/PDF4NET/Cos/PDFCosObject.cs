/*
 * Models a PDF indirect object: a dictionary plus an optional byte stream, with an object number,
 * a per-session visit marker and a modified flag. Saving works in passes over the object graph.
 * AssignObjectNumbers, or AssignPageNumbers on the object holding /Pages, hands out consecutive
 * numbers depth-first. SaveObject then writes each body and records its byte offset, and SaveXref
 * emits the cross-reference entry from that offset, so numbering must come before writing and
 * writing before xref output. Each pass recurses through dictionaries and arrays, marks visited
 * objects per session so shared or cyclic references are handled once, and holds /Parent out so a
 * walk does not climb back up the page tree. In an incremental update only modified objects get
 * new numbers or are rewritten.
 */
using System;
using System.IO;
using System.Collections.Generic;
using App.Digest;
using ByteGrids;
using Cloning;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
    /// <summary>
    ///  Represents a common cos object (such as page, outline, image xobject etc.).
    /// </summary>
    public class PDFCosObject : PDFObject
    {
		/// <summary>
		/// Byte position in the destination stream where this object's "N 0 obj" header began in
		/// the last SaveObject write. SaveXref and partial flushes copy it into the cross-reference
		/// data, so it is meaningful only after SaveObject has written this object.
		/// </summary>
		long objectOffset;

        /// <summary>
        /// Set by Finish so that a second call returns at once.
        /// </summary>
        bool isDisposed;

        /// <summary>
        /// Session that last numbered this object; AssignObjectNumber(s) compare it with the
        /// current session to visit each object once per session.
        /// </summary>
        int saveSessionID;

        /// <summary>
        /// Own change flag; Modified also reports the dictionary's flag.
        /// </summary>
        bool modified;

        //cos object dictionary
        PDFDictionary dictionary;		

        //cos sequence number
        long sequenceNumber;

        //indicates data on which source this cos object was based
        long sourceObjectID;

        //cos object number
        long objectId;

        /// <summary>
        /// Null when the object carries no stream; ToString, SaveObject and CountObjects branch on
        /// that.
        /// </summary>
        MemoryStream stream;
        
        /// <summary>
        /// Initializes a new instance of the PDFCosObject class.
        /// </summary>
        public PDFCosObject()
            : this(new PDFDictionary())
        {
        }

        /// <summary>
        /// Initializes a new instance of the PDFCosObject class using the specified dictionary.
        /// </summary>
        /// <param name="dictionary">The dictionary of the cos object.</param>
        public PDFCosObject(PDFDictionary dictionary)
        {
            this.dictionary = dictionary;
            // A new object counts as modified, so an incremental save numbers and writes it
            // instead of skipping it as unchanged.
            this.modified = true;
            // A zero source ID lets AssignObjectNumbers give a modified object a fresh number
            // during an incremental update.
            this.sourceObjectID = 0;
        }

		internal long ObjectOffset
		{
			get { return this.objectOffset; }
		}

		internal int SaveSessionID
		{
			get { return this.saveSessionID; }
			set { this.saveSessionID = value; }
		}
		
		internal bool Modified
		{
            // True if either the object's own flag or its dictionary's flag is set; the setter
            // writes both, so setting false also clears a pending dictionary change.
            get { return modified || dictionary.Modified; }
            set { modified = value; dictionary.Modified = value; }
		}

        /// <summary>
        /// Dictionary of the cos object.
        /// </summary>
        public PDFDictionary Dictionary
        {
            get { return this.dictionary; }
            internal set { this.dictionary = value; }
        }

        internal long SequenceNumber
        {
            get { return this.sequenceNumber; }
            set { this.sequenceNumber = value; }
        }

        internal long SourceObjectID
        {
            get { return this.sourceObjectID; }
            set { this.sourceObjectID = value; }
        }

        /// <summary>
        /// Get cos object id.
        /// </summary>
        public long ObjectID
        {
            get { return this.objectId; }
            internal set { this.objectId = value; }
        }


        internal MemoryStream InternalStream
        {
            get
            {
                return this.stream;
            }
            set
            {
                this.stream = value;
            }
        }

        /// <summary>
        /// Byte stream of the cos object.
        /// </summary>
        public byte[] Stream
        {
            get
            {
                if (this.stream == null)
                    return null;

                // ToArray returns a fresh copy on each call, so editing the returned array does
                // not change the object.
                return this.stream.ToArray();
            }
            set
            {
                if (value != null)
                {
                    // The bytes are copied into a new MemoryStream, so later changes to the
                    // caller's array do not reach the object; null removes the stream.
                    this.stream = new MemoryStream();
                    this.stream.Write(value, 0, value.Length);
                }
                else
                    this.stream = null;
            }
        }

        /// <summary>
        /// Gets the uncompressed stream of a cos object. Stream is uncompressed using all filters defined inside cos object dictionary.
        /// </summary>
        public byte[] DecodedStream
        {
            get
            {
                // The /Filter text, empty when absent, is passed with the raw bytes to
                // StreamDecoder.Decode.
                string filters = this.dictionary.GetText("/Filter", "");
                return global::StreamFilters.StreamDecoder.Decode(this.Stream, filters);
            }
        }

		/// <summary>
		/// Gets body of PDFCosObject.
		/// </summary>
        public override string ToString()
        {
			// Stream bytes are never inlined; a placeholder marks their place. Example: ObjectID
			// 5, sequence 0, with a stream gives "5 0 obj\r\n<dict>\r\nstream\r\n<stream data
			// here>\r\nendstream\r\nendobj". This uses sequenceNumber, while SaveObject always
			// writes generation 0.
			string streamStr = this.Stream == null ? "" : "stream\r\n<stream data here>\r\nendstream\r\n";

   			return String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                "{0} {1} obj\r\n{2}\r\n{3}" + "endobj", this.ObjectID, this.sequenceNumber, this.dictionary, streamStr);
        }

        /// <summary>
        /// With isDirectAssignment false this returns objectId untouched and visits nothing.
        /// Otherwise the object takes objectId on its first visit in the session and the counter
        /// advances. Unlike AssignObjectNumbers, the children are walked again even on a repeat
        /// visit, and the dictionary's Modified flag is not saved around the /Parent removal.
        /// </summary>
        internal long AssignObjectNumber(PdfSaveSession saveSession, long objectId, bool isDirectAssignment)
        {
            if (!isDirectAssignment)
                return objectId;

			bool old = (this.SaveSessionID == saveSession.SessionID);
			this.SaveSessionID = saveSession.SessionID;

            if (!old)
            {
                this.objectId = objectId;
                objectId++;
            }

            //do not call to parent when traversing the page tree, because parent is Pages object that is containes an array of all pages!
            PDFCosObject dictionaryParent = this.Dictionary.GetCosObject("/Parent", null);
            // Removing /Parent keeps the walk from reaching the parent Pages node and, through its
            // /Kids, every other page; it is restored afterwards.
            this.Dictionary.RemoveItem("/Parent");

            objectId = this.AssignNumbersInDictionaryRecursive(dictionary, saveSession, objectId);
            
            if (dictionaryParent != null)
                this.Dictionary.SetCosObject("/Parent", dictionaryParent);

            return objectId;
        }

        /// <summary>
        /// Returns the next free number after numbering this object and everything reachable from
        /// it, depth-first in key order. Example in a full save: a page passed 10 with one
        /// unnumbered content stream takes 10, the stream takes 11, and 12 is returned.
        /// </summary>
        internal long AssignObjectNumbers(PdfSaveSession saveSession, long objectId)
        {
			// In an incremental update a second visit in the same session returns at once. In a
			// full save it returns only if the object still has a number, so an object zeroed by
			// ClearObjectIds after being numbered is numbered again.
			if (saveSession.IsIncrementalUpdate)
			{
				if (this.SaveSessionID == saveSession.SessionID)
					return objectId;
			}
			else
			{
				if (this.SaveSessionID == saveSession.SessionID && this.objectId > 0)
			        return objectId;
			}
        
			this.SaveSessionID = saveSession.SessionID;

			// && binds tighter than ||. A full save always renumbers, while an incremental update
			// renumbers only a modified object that lacks a source ID or a number. Other objects
			// keep their number but are still walked below.
			if (this.Modified && saveSession.IsIncrementalUpdate && (this.SourceObjectID == 0 || this.objectId == 0) ||
				!saveSession.IsIncrementalUpdate)
			{
				this.objectId = objectId;
				objectId++;

				// Both inherited fields are zeroed only when the object takes a new number here.
				this.saveObjectSessionID = 0;
				this.saveXrefSessionID = 0;
				
				if (!saveSession.IsIncrementalUpdate)
				{
					// A full save records each newly numbered object in the session's
					// AssignedObjects map.
					saveSession.AssignedObjects[this] = true;
				}
			}

			//do not call to parent when traversing the page tree, because parent is Pages object that is containes an array of all pages!
			PDFCosObject dictionaryParent = this.Dictionary.GetCosObject("/Parent", null);
            PDFCosObject dictionaryPrev = this.Dictionary.GetCosObject("/Prev", null);
			// The flag is taken before the walk so that re-setting /Parent or /Prev leaves
			// Modified as it was. /Prev is only read and re-set, not removed, so the walk still
			// follows it.
			bool modified = this.Dictionary.Modified;
            this.Dictionary.RemoveItem("/Parent");

            objectId = this.AssignNumbersInDictionaryRecursive(dictionary, saveSession, objectId);
            
            if (dictionaryParent != null)
            {
                this.Dictionary.SetCosObject("/Parent", dictionaryParent);
                this.Dictionary.Modified = modified;
            }

            if (dictionaryPrev != null)
            {
                this.Dictionary.SetCosObject("/Prev", dictionaryPrev);
                this.Dictionary.Modified = modified;
            }

            return objectId;
        }

		internal long AssignPageNumbers(PdfSaveSession saveSession, long objectId)
		{
			// Pages are numbered first: each /Kids entry of the /Pages object, then that page's
			// /Contents array items, in page order, before the other entries. This expects /Pages
			// to hold a cos object whose dictionary has a /Kids array.
			PDFCosObject trailerRoot = this.Dictionary.GetCosObject("/Pages", null);

			PDFArray pagesArray = trailerRoot.Dictionary.GetArray("/Kids", null);

			for (int i = 0; i < pagesArray.Length; i++)
			{
				PDFCosObject page = pagesArray.GetItem(i) as PDFCosObject;
				if (page != null)
				{
					objectId = page.AssignObjectNumbers(saveSession, objectId);

					PDFArray contents = page.Dictionary["/Contents"] as PDFArray;
					// A /Contents value that is not an array is not handled by this loop.
					for (int j = 0; contents != null && j < contents.Length; j++)
					{
						PDFCosObject content = contents[j] as PDFCosObject;
						if (content != null)
							objectId = content.AssignObjectNumbers(saveSession, objectId);
					}
				}
			}

			string[] keys = this.Dictionary.Keys;

			foreach (string key in keys)
				if (key != "/Pages")
				{
					PDFCosObject cosObject = this.Dictionary.GetCosObject(key, null);
					if (cosObject != null)
						objectId = cosObject.AssignObjectNumbers(saveSession, objectId);
					else
					{
						PDFDictionary dictionary = this.Dictionary.GetDictionary(key, null);
						if (dictionary != null)
							objectId = this.AssignNumbersInDictionaryRecursive(dictionary, saveSession, objectId);
						else
						{
							PDFArray array = this.Dictionary.GetArray(key, null);
							if (array != null)
								objectId = AssignNumbersInArrayItems(array, saveSession, objectId);
						}
					}
				}

			return objectId;
		}

        /// <summary>
        /// Each entry is tested in turn as a cos object, a direct dictionary, an array and finally
        /// an IndirectReference, and the running counter is threaded through every call. Names,
        /// numbers and other plain values take no number. The key list is read once before the
        /// loop.
        /// </summary>
        internal virtual long AssignNumbersInDictionaryRecursive(PDFDictionary dict, PdfSaveSession saveSession, long objectId)
        {
			string[] keys = dict.Keys;

            foreach (string key in keys)
            {
                PDFCosObject cosObject = dict.GetCosObject(key, null);
                if (cosObject != null)
                    objectId = cosObject.AssignObjectNumbers(saveSession, objectId);
                else
                {
                    PDFDictionary dictionary = dict.GetDictionary(key, null);
                    if (dictionary != null)
                        objectId = this.AssignNumbersInDictionaryRecursive(dictionary, saveSession, objectId);
                    else
                    {
                        PDFArray array = dict.GetArray(key, null);
                        if (array != null)
                            objectId = AssignNumbersInArrayItems(array, saveSession, objectId);
                        else
						{
							IndirectReference reference = dict[key] as IndirectReference;
							if (reference != null)
								objectId = reference.AssignObjectNumbers(saveSession, objectId);
						}
                    }
                }
            }
            return objectId;
        }

		internal long AssignNumbersInArrayItems(PDFArray array, PdfSaveSession saveSession, long objectId)
        {
            // Array counterpart of the dictionary walk, with the same order of type tests; nested
            // arrays recurse here.
            for (int i = 0; i < array.Length; i++)
            {
                PDFCosObject cosObject = array.GetItem(i) as PDFCosObject;
                if (cosObject != null)
                    objectId = cosObject.AssignObjectNumbers(saveSession, objectId);
                else
                {
                    PDFDictionary dictionary = array.GetItem(i) as PDFDictionary;
                    if (dictionary != null)
                        objectId = this.AssignNumbersInDictionaryRecursive(dictionary, saveSession, objectId);
                    else
                    {
                        PDFArray subArray = array.GetItem(i) as PDFArray;
                        if (subArray != null)
                            objectId = AssignNumbersInArrayItems(subArray, saveSession, objectId);
						else
						{
							IndirectReference reference = array.GetItem(i) as IndirectReference;
							if (reference != null)
								objectId = reference.AssignObjectNumbers(saveSession, objectId);
						}
                    }
                }
            }
            return objectId;
        }

		internal void ClearObjectIds()
		{
			// An already-zero ID ends the walk; because the ID is zeroed before recursing, this
			// also ends cycles.
			if (this.objectId == 0)
				return;

			this.objectId = 0;
			// Marking the object modified makes an incremental save renumber and rewrite it, since
			// its number is now zero.
			this.modified = true;

			// /Parent is not removed here, so clearing also spreads through the parent to every
			// object reachable from it that still has a number.
			this.ClearDictionaryIds(this.Dictionary);
		}

		internal void ClearDictionaryIds(PDFDictionary dict)
		{
            // Same dispatch as the numbering walk, except that IndirectReference values are not
            // visited.
            string[] keys = dict.Keys;

			foreach (string key in keys)
			{
				PDFCosObject cosObject = dict.GetCosObject(key, null);
				if (cosObject != null)
					cosObject.ClearObjectIds();
				else
				{
					PDFDictionary dictionary = dict.GetDictionary(key, null);
					if (dictionary != null)
						this.ClearDictionaryIds(dictionary);
					else
					{
						PDFArray array = dict.GetArray(key, null);
						if (array != null)
							ClearArrayIds(array);
					}
				}
			}
		}

		internal void ClearArrayIds(PDFArray array)
		{
			for (int i = 0; i < array.Length; i++)
			{
				PDFCosObject cosObject = array.GetItem(i) as PDFCosObject;
				if (cosObject != null)
					cosObject.ClearObjectIds();
				else
				{
					PDFDictionary dictionary = array.GetItem(i) as PDFDictionary;
					if (dictionary != null)
						this.ClearDictionaryIds(dictionary);
					else
					{
						PDFArray subArray = array.GetItem(i) as PDFArray;
						if (subArray != null)
							ClearArrayIds(subArray);
					}
				}
			}
		}

		internal override long CountObjects(Dictionary<PDFObject, bool> countedObjects)
		{
			// Returns 0 for an object already counted, so shared and cyclic references count once.
			// Example: a dictionary counting 40 plus a 100-byte stream gives 40 + 16 + 100 = 156.
			if (countedObjects.ContainsKey(this))
				return 0;

			countedObjects[this] = true;
            long usedMemory = this.Dictionary.CountObjects(countedObjects) + 16;

			if (this.stream != null)
				usedMemory += this.stream.Length;

			return usedMemory;
		}
		
		internal override void SaveObject(PdfSaveSession saveSession, GARSALIX.Components.PDF4NET.Security.PDFSecurityManager sm, long objectId)
        {
            // If IsObjectSaved reports this session, the call ends before anything is written or
            // walked.
            if (this.IsObjectSaved(saveSession.SessionID))
                return;

            base.SaveObject(saveSession, sm, objectId);

            // In an incremental update an unchanged object is not rewritten, but its references
            // are still walked below.
            if (this.Modified || !saveSession.IsIncrementalUpdate)
            {
                byte[] encryptedStreamData = null;

                byte[] streamData = this.Stream;
                if (streamData != null)
                {
                    // The stream is encrypted with this object's own number and generation 0, not
                    // the objectId argument. /Length is set from the encrypted size before the
                    // dictionary is written, so the written length matches the bytes that follow.
                    encryptedStreamData = sm != null ? sm.EncryptObject(streamData, (int)this.objectId, 0) : streamData;
                    this.dictionary.SetInteger("/Length", encryptedStreamData.Length);
                }

                // The offset is taken before the header so the cross-reference entry points at "N
                // 0 obj". Example: object 7 with stream abc writes "7 0 obj\n", the dictionary,
                // "\nstream\nabc\nendstream", then "\nendobj\n".
                this.objectOffset = saveSession.DestinationStream.Position;

                long localObjectId = this.objectId;
                this.WriteValueToStream(saveSession.DestinationStream, String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                                        "{0} 0 obj\n", localObjectId));

				this.dictionary.SaveObject(saveSession, sm, this.objectId);

                if (encryptedStreamData != null)
                {
                    this.WriteValueToStream(saveSession.DestinationStream, "\nstream\n");
                    saveSession.DestinationStream.Write(encryptedStreamData, 0, encryptedStreamData.Length);
                    this.WriteValueToStream(saveSession.DestinationStream, "\nendstream");
                }
                
                this.WriteValueToStream(saveSession.DestinationStream, "\nendobj\n");
            }

			// In a partial flush the offset is recorded for every visited object, including
			// unchanged ones not rewritten in this call.
			if (saveSession.IsPartialFlush)
				saveSession.Xref[this.ObjectID] = this.objectOffset;

			//do not call to parent when traversing the page tree, because parent is Pages object that is containes an array of all pages!
			PDFCosObject dictionaryParent = this.Dictionary.GetCosObject("/Parent", null);
			PDFCosObject dictionaryPrev = this.Dictionary.GetCosObject("/Prev", null);

			bool modified = this.Dictionary.Modified;
            this.Dictionary.RemoveItem("/Parent");
			// Both /Parent and /Prev are removed, so the write walk follows neither; referenced
			// objects are written after this one, depth-first.
			this.Dictionary.RemoveItem("/Prev");

			this.WriteDictionaryEntries(dictionary, saveSession, sm);

            if (dictionaryParent != null)
            {
                this.Dictionary.SetCosObject("/Parent", dictionaryParent);
                this.Dictionary.Modified = modified;
            }

            if (dictionaryPrev != null)
            {
                this.Dictionary.SetCosObject("/Prev", dictionaryPrev);
                this.Dictionary.Modified = modified;
            }
        }

        /// <summary>
        /// Calls SaveObject on each referenced cos object, recursing into direct dictionaries and
        /// arrays; IndirectReference values are not visited. The 0 passed reaches only
        /// base.SaveObject, because SaveObject uses the object's own number for the header and
        /// encryption.
        /// </summary>
        internal virtual void WriteDictionaryEntries(PDFDictionary dict, PdfSaveSession saveSession, GARSALIX.Components.PDF4NET.Security.PDFSecurityManager sm)
        {
            dict.GetText("/Type", "");

			string[] keys = dict.Keys;
            
            foreach (string key in keys)
            {
                PDFCosObject cosObject = dict.GetCosObject(key, null);

                if (cosObject != null)
                    cosObject.SaveObject(saveSession, sm, 0);
                else
                {
                    PDFDictionary dictionary = dict.GetDictionary(key, null);
                    if (dictionary != null)
						this.WriteDictionaryEntries(dictionary, saveSession, sm);
                    else
                    {
                        PDFArray array = dict.GetArray(key, null);
                        if (array != null)
							this.WriteArrayEntries(array, saveSession, sm);
                    }
                }
            }
        }

		/// <summary>
		/// Walks direct dictionaries and arrays breadth-first, using the list as a queue: items are
		/// appended at the end and taken from index 0. Cos objects are queued but then match
		/// neither branch, so their dictionaries are not entered, and nothing is written.
		/// </summary>
		internal virtual void WriteDictionaryEntriesIteratively(PDFDictionary dict, PdfSaveSession saveSession, GARSALIX.Components.PDF4NET.Security.PDFSecurityManager sm)
		{
			dict.GetText("/Type", "");

			List<PDFObject> stack = new List<PDFObject>();
			stack.Add(dict);

			while (stack.Count > 0)
			{
				PDFDictionary dictionary = stack[0] as PDFDictionary;
				if (dictionary != null)
				{
					string[] dictKeys = dictionary.Keys;

					foreach (string key in dictKeys)
					{
						PDFCosObject cosObject = dictionary.GetCosObject(key, null);

						if (cosObject != null)
							stack.Add(cosObject);
						else
						{
							PDFDictionary innerDictionary = dictionary.GetDictionary(key, null);
							if (innerDictionary != null)
								stack.Add(innerDictionary);
							else
							{
								PDFArray array = dictionary.GetArray(key, null);
								if (array != null)
									stack.Add(array);
							}
						}
					}
				}

				PDFArray innerArray = stack[0] as PDFArray;
				if (innerArray != null)
				{
					for (int i = 0; i < innerArray.Length; i++)
					{
						PDFCosObject cosObject = innerArray[i] as PDFCosObject;
						if (cosObject != null)
							stack.Add(cosObject);
						else
						{
							PDFDictionary innerDictionary = innerArray[i] as PDFDictionary;
							if (innerDictionary != null)
								stack.Add(innerDictionary);
							else
							{
								PDFArray array = innerArray[i] as PDFArray;
								if (array != null)
									stack.Add(array);
							}
						}
					}
				}

				stack.RemoveAt(0);
			}
		}

		/// <summary>
		/// Array counterpart of WriteDictionaryEntries; the -1 likewise reaches only
		/// base.SaveObject.
		/// </summary>
		internal void WriteArrayEntries(PDFArray array, PdfSaveSession saveSession, GARSALIX.Components.PDF4NET.Security.PDFSecurityManager sm)
        {
            for (int i = 0; i < array.Length; i++)
            {
                PDFCosObject cosObject = array.GetItem(i) as PDFCosObject;
                if (cosObject != null)
                    cosObject.SaveObject(saveSession, sm, -1);
                else
                {
                    PDFDictionary dictionary = array.GetItem(i) as PDFDictionary;
                    if (dictionary != null)
						this.WriteDictionaryEntries(dictionary, saveSession, sm);
                    else
                    {
                        PDFArray subArray = array.GetItem(i) as PDFArray;
                        if (subArray != null)
							this.WriteArrayEntries(subArray, saveSession, sm);
                    }
                }
            }
        }

        internal override void SaveXref(PdfSaveSession saveSession)
        {
            if (this.IsXrefSaved(saveSession.SessionID))
                return;

            base.SaveXref(saveSession);

			// Relies on objectOffset set by SaveObject. An incremental update stores the offset in
			// the session's Xref map by object number. A full save writes a 20-byte table row
			// instead, so offset 1234 gives "0000001234 00000 n \n".
			if (this.Modified || !saveSession.IsIncrementalUpdate)
			{
				if (saveSession.IsIncrementalUpdate)
				{
					saveSession.Xref[this.ObjectID] = this.objectOffset;
				}
				else
				{
					// PDF Reference 1.4 - 3.4.3
					string rowStr = String.Format("{0:0000000000} 00000 n \n", this.objectOffset);
					this.WriteValueToStream(saveSession.DestinationStream, rowStr);
				}
			}

			// Only incremental updates walk on to referenced objects here; /Parent is held out and
			// restored without changing the dictionary's Modified flag.
			if (saveSession.IsIncrementalUpdate)
			{
				//for incremental save - save the object itself and all sub objects (also check for Parent element...)...

				PDFCosObject dictionaryParent = this.Dictionary.GetCosObject("/Parent", null);
				bool modified = this.Dictionary.Modified;
				this.Dictionary.RemoveItem("/Parent");

				this.WriteXrefDictionaryEntries(dictionary, saveSession);
                
                if (dictionaryParent != null)
                {
                    this.Dictionary.SetCosObject("/Parent", dictionaryParent);
                    this.Dictionary.Modified = modified;
                }
			}
        }

        /// <summary>
        /// Calls SaveXref on each referenced cos object through direct dictionaries and arrays,
        /// with the same dispatch as WriteDictionaryEntries.
        /// </summary>
        internal virtual void WriteXrefDictionaryEntries(PDFDictionary dict, PdfSaveSession saveSession)
        {
            dict.GetText("/Type", "");

            string[] keys = dict.Keys;

            foreach (string key in keys)
            {
                PDFCosObject cosObject = dict.GetCosObject(key, null);

                if (cosObject != null)
                    cosObject.SaveXref(saveSession);
                else
                {
                    PDFDictionary dictionary = dict.GetDictionary(key, null);
                    if (dictionary != null)
                        this.WriteXrefDictionaryEntries(dictionary, saveSession);
                    else
                    {
                        PDFArray array = dict.GetArray(key, null);
                        if (array != null)
                            this.WriteXrefArrayEntries(array, saveSession);
                    }
                }
            }
        }

        internal void WriteXrefArrayEntries(PDFArray array, PdfSaveSession saveSession)
        {
            for (int i = 0; i < array.Length; i++)
            {
                PDFCosObject cosObject = array.GetItem(i) as PDFCosObject;
                if (cosObject != null)
                    cosObject.SaveXref(saveSession);
                else
                {
                    PDFDictionary dictionary = array.GetItem(i) as PDFDictionary;
                    if (dictionary != null)
                        this.WriteXrefDictionaryEntries(dictionary, saveSession);
                    else
                    {
                        PDFArray subArray = array.GetItem(i) as PDFArray;
                        if (subArray != null)
                            this.WriteXrefArrayEntries(subArray, saveSession);
                    }
                }
            }
        }

		internal override void Finish()
		{
			if (this.isDisposed)
				return;

			this.isDisposed = true;

            // After the stream is closed and dropped, Stream returns null.
            if (this.stream != null)
            {
                this.stream.Close();
                this.stream = null;
            }

			this.dictionary.Finish();
		}

        internal override PDFObject Clone(ObjectDictionary cloningCache)
        {
            PDFObject copyObject = null;

            // The cache maps originals to copies, so an object that is shared or part of a cycle
            // is copied once. The copy is registered before its dictionary is cloned, so a cycle
            // back to this object gets the copy instead of recursing forever.
            if (cloningCache[this] != null)
                copyObject = cloningCache[this] as PDFObject;
            else
            {
                PDFCosObject copyCosObject = new PDFCosObject();
                cloningCache[this] = copyCosObject;

                copyCosObject.Dictionary = this.Dictionary.Clone(cloningCache) as PDFDictionary;
                // The stream bytes are copied through the getter and setter. The object number,
                // sequence number and source ID are not carried over, the copy starts as modified,
                // and a subclass instance comes back as a plain PDFCosObject.
                copyCosObject.Stream = this.Stream;

                copyObject = copyCosObject;
            }

            return copyObject;
        }

		internal PDFCosObject CloneExcludingKeys(ObjectDictionary cloningCache, string[] noCloneKeys)
		{
			PDFCosObject copyObject = null;

			// A copy already in the cache is returned as it is, whatever keys it was made with.
			if (cloningCache[this] != null)
				copyObject = cloningCache[this] as PDFCosObject;
			else
			{
				PDFCosObject copyCosObject = new PDFCosObject();
				cloningCache[this] = copyCosObject;

				// The dictionary is copied with CloneExcluding, given the noCloneKeys list.
				copyCosObject.Dictionary = this.Dictionary.CloneExcluding(cloningCache, noCloneKeys);
				copyCosObject.Stream = this.Stream;

				copyObject = copyCosObject;
			}

			return copyObject;
		}
		
		/// <summary>
		/// Return True if two PDFObjects are logical match
		/// and false if not.
		/// </summary>
		/// <param name="objectToMatch">PDFObject to match.</param>
		/// <returns>True if two PDFObjects are logical match.</returns>
		protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
		{
			// Only another PDFCosObject with a logically matching dictionary and equal stream
			// bytes matches; object numbers are not compared.
			PDFCosObject converted = objectToMatch as PDFCosObject;

			if (converted == null)
				return false;

			if (!this.Dictionary.IsLogicalMatch(converted.Dictionary))
				return false;

			return EqualBytes(this.Stream, converted.Stream);
		}

		internal static bool EqualBytes(byte[] first, byte[] second)
		{
			// Two nulls match and a single null does not. Otherwise lengths, then bytes, are
			// compared; for example {1,2} and {1,3} differ at index 1.
			if (first == null || second == null)
				return first == second;
			if (first.Length != second.Length)
				return false;
			for (int i = 0; i < first.Length; i++)
				if (first[i] != second[i])
					return false;
			return true;
		}
	}

} // namespace GARSALIX.Components.PDF4NET.Cos
