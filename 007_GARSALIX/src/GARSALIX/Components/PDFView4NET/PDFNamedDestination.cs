using System;
using System.ComponentModel;
using System.Threading;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// PDFNamedDestination - Represents a PDF named destination attached to a PDF document.
	/// </summary>
	/// <remarks>
	/// The PDFNamedDestination is used in PDF documents to specify the destination of an PDF "go to" action.
	/// </remarks>
	public class PDFNamedDestination : PDFDestination, INotifyPropertyChanged
	{
		#region Private Members
		/// <summary>
		/// Name used to look the destination up in PDFNamedDestinationCollection.
		/// </summary>
		private string namedDestination;
		private PDFDirectDestination destination;
		private PropertyChangedEventHandler onPropertyChanged;
		#endregion

		#region Constructor
		
		/// <summary>
		/// PDFNamedDestination constructor
		/// </summary>
		public PDFNamedDestination()
		{
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets the named destination name
		/// </summary>
		public string Name				
		{		
			get
			{
				return this.namedDestination;
			}
			set
			{				
				// Assigning the same name raises nothing; strings compare by value here.
				if (this.namedDestination != value)
				{					
					this.namedDestination = value;
					this.NotifyPropertyChanged("Name");
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the PDF Direct Destination specified for this PDF named destination. This property specifies where the PDF viewer should jump when this named destinationd is called.
		/// </summary>
		public PDFDirectDestination Destination						
		{		
			get
			{
				return this.destination;
			}
			set
			{				
				// No notification when the same destination is assigned again.
				if (this.destination != value)
				{					
					this.destination = value;
					this.NotifyPropertyChanged("Destination");
				}
			}
		}

		#endregion
		#region INotifyPropertyChanged Members
		
		/// <summary>
		/// Notifies the client that the property value has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				// Lock-free subscription: retried until CompareExchange finds the handler
				// unchanged since it was read.
				PropertyChangedEventHandler handler = this.onPropertyChanged;
				PropertyChangedEventHandler comparand;
				do
				{
					comparand = handler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange(ref this.onPropertyChanged, value2, comparand);
				}
				while ((object)handler != (object)comparand);
			}
			remove
			{
				PropertyChangedEventHandler handler = this.onPropertyChanged;
				PropertyChangedEventHandler comparand;
				do
				{
					comparand = handler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange(ref this.onPropertyChanged, value2, comparand);
				}
				while ((object)handler != (object)comparand);
			}
		}
		
		#endregion

		#region Private Methods
		
		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="propertyName">The name of the changed property</param>
		private void NotifyPropertyChanged(string propertyName)
		{
			// PDFNamedDestinationCollection listens here and re-raises each change as ItemUpdate.
			if (this.onPropertyChanged != null)
				this.onPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
