namespace GARSALIX.Components.PDF4NET.Portfolios
{
	/// <summary>
	/// Represents a collection of folders.
	/// </summary>
	public class PDFPortfolioFolderCollection : PDFCollection<PDFPortfolioFolder, PDFPortfolioFolder>
	{
		private PDFDocument document;

		#region Constructors

		/// <summary>
		/// Builds the item list from the sibling chain already in the dictionary: "/Child" is the
		/// first folder and each "/Next" points to the one after it, so list order always matches
		/// chain order.
		/// </summary>
		internal PDFPortfolioFolderCollection(PDFPortfolioFolder parent)
			: base(parent)
		{
			int index = 0;
			for (Cos.PDFCosObject child = parent.Dictionary.GetCosObject("/Child", null); child != null;
				child = child.Dictionary.GetCosObject("/Next", null))
			{
				PDFPortfolioFolder folder = new PDFPortfolioFolder(child);
				// Calls base.InsertItem directly so that loading never rewrites the "/Child" and
				// "/Next" links being read.
				base.InsertItem(index, folder);
				index++;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Inserts a folder into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="newItem">The folder to insert.</param>
		protected override void InsertItem(int index, PDFPortfolioFolder newItem)
		{
			if (newItem == null)
				throw new System.ArgumentNullException("folder", "Folder cannot be null");

			// The item is stored before the links are set, because InitializeFolder reads its
			// neighbours from Items at index - 1 and index + 1.
			base.InsertItem(index, newItem);
			newItem.Parent = parent;

			// Re-links only the new item and its direct neighbours; every other "/Next" in the
			// chain stays as it was.
			InitializeFolder(index, newItem);
		}

		/// <summary>
		/// Replaces the folder at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the folder to replace.</param>
		/// <param name="newItem">The new value for the folder.</param>
		protected override void SetItem(int index, PDFPortfolioFolder newItem)
		{
			if (newItem == null)
				throw new System.ArgumentNullException("folder", "Folder cannot be null");

			// The old item's links are cut before base.SetItem, because GetParentFolder searches
			// the chain as it stands now.
			PDFPortfolioFolder itemToReplace = Items[index];
			Cos.PDFCosObject parentFolder = GetParentFolder(itemToReplace.FolderObject);
			if (parentFolder != null)
				parentFolder.Dictionary.RemoveItem("/Next");

			itemToReplace.Dictionary.RemoveItem("/Next");
			itemToReplace.Parent = null;

			base.SetItem(index, newItem);
			newItem.Parent = parent;

			InitializeFolder(index, newItem);
		}

		/// <summary>
		/// Removes the folder at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the folder to remove.</param>
		protected override void RemoveItem(int index)
		{
			// The item is read before removal because its own "/Next" is needed later to bridge
			// the gap.
			PDFPortfolioFolder itemToRemove = Items[index];
			base.RemoveItem(index);

			// When the removed item was first, this returns null and no bridge is made; "/Child"
			// is moved to the new first item further down.
			Cos.PDFCosObject previousFolder = GetParentFolder(itemToRemove.FolderObject);
			if (previousFolder != null)
				previousFolder.Dictionary.RemoveItem("/Next");

			Cos.PDFCosObject next = itemToRemove.Dictionary.GetCosObject("/Next", null);
			if (previousFolder != null && next != null)
				previousFolder.Dictionary["/Next"] = next;

			itemToRemove.Dictionary.RemoveItem("/Next");

			// Removing the first folder moves "/Child" to the new Items[0]; on an empty list
			// "/Child" stays removed.
			if (index == 0)
			{
				parent.Dictionary.RemoveItem("/Child");

				if (Count > 0)
					parent.Dictionary.SetItem("/Child", Items[0].FolderObject);
			}

			itemToRemove.Parent = null;
		}

		/// <summary>
		/// Removes all folders from the collection.
		/// </summary>
		protected override void ClearItems()
		{
			// Empties each subfolder collection before dropping the items so the nested chains are
			// taken apart too.
			parent.Dictionary.RemoveItem("/Child");
			foreach (PDFPortfolioFolder folder in Items)
			{
				folder.Folders.Clear();
				folder.Dictionary.RemoveItem("/Next");
				folder.Parent = null;
			}

			base.ClearItems();
		}

		#endregion

		#region Internal Properties

		internal PDFDocument Document
		{
			get { return document; }
			set { document = value; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Index 0 has to be checked first: in a one-item list index 0 is also Count - 1, and that
		/// item must still become "/Child".
		/// </summary>
		private void InitializeFolder(int index, PDFPortfolioFolder newItem)
		{
			if (index == 0)
			{
				if (Count > 1)
					newItem.Dictionary["/Next"] = Items[1].FolderObject;

				parent.Dictionary["/Child"] = newItem.FolderObject;

				return;
			}
			else if (index == Count - 1)
			{
				newItem.Dictionary.RemoveItem("/Next");
				if (Count <= 1)
				{
					return;
				}

				// Example: with Count 3 and index 2, Items[1]."/Next" is set to the new item and
				// the new item gets no "/Next".
				Items[index - 1].Dictionary.SetItem("/Next", newItem.FolderObject);
			}
			else
			{
				Items[index - 1].Dictionary.SetItem("/Next", newItem.FolderObject);
				newItem.Dictionary.SetItem("/Next", Items[index + 1].FolderObject);
			}
		}

		/// <summary>
		/// Returns the sibling just before folderObject in the "/Child"/"/Next" chain, or null when
		/// folderObject is first or not found.
		/// </summary>
		private Cos.PDFCosObject GetParentFolder(Cos.PDFCosObject folderObject)
		{
			Cos.PDFCosObject previousCosObject = null;
			folderObject.Dictionary.GetCosObject("/Parent", null);

			for (Cos.PDFCosObject child = parent.Dictionary.GetCosObject("/Child", null); child != null && child != folderObject;
				child = child.Dictionary.GetCosObject("/Next", null))
				previousCosObject = child;

			return previousCosObject;
		}

		#endregion
	}
}
