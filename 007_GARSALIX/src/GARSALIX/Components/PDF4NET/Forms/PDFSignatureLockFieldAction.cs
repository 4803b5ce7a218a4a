/*
 * Wraps a /SigFieldLock dictionary that names the lock mode and the optional list of field names
 * it applies to. A new instance defaults to /Action /All. The mode getter falls back to All when
 * the stored name cannot be parsed. The Fields setter rewrites the whole /Fields array, or removes
 * it when given null.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Forms
{
	public class PDFSignatureLockFieldAction
	{
		PDFCosObject lockAction;
		public PDFSignatureLockFieldAction() : this(new PDFCosObject())
		{
			lockAction.Dictionary.SetName("/Type", "/SigFieldLock");
			lockAction.Dictionary.SetName("/Action", "/All");
		}

		internal PDFSignatureLockFieldAction(PDFCosObject rawLockAction)
		{
			lockAction = rawLockAction;
		}

		internal PDFCosObject RawLockAction
		{
			get
			{
				return lockAction;
			}
		}

		public PDFSignatureLockFieldMode SignatureLockFieldMode
		{
			get 
			{
				PDFSignatureLockFieldMode sigLockFieldMode = PDFSignatureLockFieldMode.All;
				try
				{
					string action = lockAction.Dictionary.GetText("/Action", "/All");
					// Drops the leading slash of the stored name, so "/Include" is parsed as
					// "Include". The parse ignores case.
					if(action.Length > 1) action = action.Substring(1);
					sigLockFieldMode = (PDFSignatureLockFieldMode)Enum.Parse(typeof(PDFSignatureLockFieldMode), action, true);
				}
				catch
				{
				}
				return sigLockFieldMode;
			}
			set { lockAction.Dictionary.SetName("/Action", "/" + value.ToString()); }
		}

		public string[] Fields
		{
			get
			{
				List<string> values = new List<string>();
				PDFArray inClausion = lockAction.Dictionary.GetArray("/Fields", (PDFArray)null);
				if(inClausion != null)
				{
					for(int i = 0; i < inClausion.Length; i++) values.Add(inClausion.GetString(i));
				}
                                
				// Returns an empty array when /Fields is absent.
				return values.ToArray();
			}
			set
			{
				if(value == null)
				{
					lockAction.Dictionary.RemoveItem("/Fields");
					return;
				}
                
				PDFArray arr = new PDFArray();
				for(int i = 0; i < value.Length; i++) arr.Add(new PDFString(value[i]));            
				lockAction.Dictionary.SetArray("/Fields", arr);
			}
		}
	}
}
