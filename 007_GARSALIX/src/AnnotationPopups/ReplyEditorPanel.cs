/*
 * Lays out one editable stack for an annotation thread. A text box for the annotation's own
 * contents comes first. Each reply then gets, recursively, a numbered subject label, a date label
 * and a text box, with each nesting level indented 10 px further. Typing in a box writes the text
 * back to the Contents of the annotation held in that box's Tag. A change to the watched
 * annotation's Replies collection clears and rebuilds the whole stack.
 */
using System;
using GARSALIX.Components.PDFView4NET.Annotations;
using System.Windows.Forms;
using System.Drawing;
using GARSALIX.Components.PDFView4NET;

namespace AnnotationPopups
{
	/// <summary>
	/// Main control of popup window. Renders anotation contents and replies
	/// </summary>
	internal class ReplyEditorPanel : UserControl
	{
		int indent;

		PDFAnnotation annotation;

		public ReplyEditorPanel()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			UpdateStyles();
			BackColor = SystemColors.Window;
			indent = 10;
			AutoScroll = true;
		}

		internal void SetAnnotation(PDFAnnotation value)
		{
			// Passing the current annotation again does nothing, which avoids a second
			// subscription and a rebuild.
			if (value != annotation)
			{
				if (annotation != null)
				{
					// The handler is detached from the old annotation first, so its reply changes
					// no longer rebuild this panel.
					annotation.Replies.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFMarkupAnnotation>>(OnRepliesCollectionChanged);
					ClearEditors();
				}
				annotation = value;
				if (annotation != null)
				{
					annotation.Replies.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFMarkupAnnotation>>(OnRepliesCollectionChanged);
					BuildEditors();
				}
			}
		}

		internal void FocusLastTextBox()
		{
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				if (Controls[i] is TextBox)
				{
					TextBox textBox = Controls[i] as TextBox;
					textBox.Focus();
					break;
				}
			}
		}

		private void OnRepliesCollectionChanged(object sender,
				PDFCollectionChangedEventArgs<PDFMarkupAnnotation> e)
		{
			ClearEditors();
			BuildEditors();
		}

		#region "Editors"

		private void BuildEditors()
		{
			TextBox editor1 = new TextBox();
			editor1.Multiline = true;
			editor1.BorderStyle = BorderStyle.FixedSingle;
			editor1.ScrollBars = ScrollBars.Vertical;
			editor1.Text = annotation.Contents;
			editor1.Location = new Point(0, 0);
			editor1.Width = ClientSize.Width;
			editor1.Height = 50;
			editor1.Tag = annotation;
			editor1.TextChanged += new EventHandler(OnEditorTextChanged);
			editor1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// With no replies, the main editor fills the whole panel instead of staying 50 px
			// tall.
			if (annotation.Replies.Count == 0)
				editor1.Dock = DockStyle.Fill;
			Controls.Add(editor1);

			string s = "";
			PDFMarkupAnnotation ann = annotation as PDFMarkupAnnotation;
			if (ann != null)
				s = ann.Subject;
			int y = editor1.Height;
			// Numbering starts empty, so top-level replies become "1.", "2." and so on. A reply
			// nested second under the first becomes "1.2." with the prefix "RE: RE: ".
			// parentSubject is passed down unchanged, so a reply with an empty subject shows the
			// root annotation's subject.
			AddReplyEditors(annotation.Replies, indent, ref y, "", "RE: ", s);
			editor1.Focus();
			editor1.SelectAll();
		}

		void AddReplyHeader(PDFMarkupAnnotation reply, int left, ref int top, string number, string prefix, string parentSubject)
		{
			Label label1 = new Label();
			label1.AutoSize = false;
			label1.AutoEllipsis = true;
			label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// The subject label sits 4 px below top. With the 14-px date label and the 50-px text
			// box, each reply takes 18 + 14 + 50 = 82 px of height.
			label1.Location = new Point(left, top + 4);
			label1.Width = ClientSize.Width - left;
			label1.Height = 14;
			top += label1.Height + 4;

			label1.Text = number + " " + prefix;
			if (reply.Subject.Length > 0)
				label1.Text += reply.Subject;
			else
				label1.Text += parentSubject;
			Controls.Add(label1);

			Label label2 = new Label();
			label2.AutoSize = false;
			label2.AutoEllipsis = true;
			label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label2.Text = reply.CreationDate.ToString();
			Controls.Add(label2);
			label2.Location = new Point(left, top);
			label2.Width = ClientSize.Width - left;
			label2.Height = 14;
			label2.BackColor = Color.Transparent;
			top += label2.Height;
		}

		private void AddReplyEditors(PDFAnnotationReplyCollection replies, int left, ref int top, string number, string prefix, string parentSubject)
		{
			for (int i = 0; i < replies.Count; ++i)
			{
				AddReplyHeader(replies[i], left, ref top, number + (i + 1).ToString() + ".", prefix, parentSubject);

				TextBox r = new TextBox();
				r.Multiline = true;
				r.BorderStyle = BorderStyle.FixedSingle;
				r.ScrollBars = ScrollBars.Vertical;
				r.Text = replies[i].Contents;
				r.Location = new Point(left, top);
				r.Width = ClientSize.Width - left;
				r.Height = 50;
				r.Tag = replies[i];
				r.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				r.TextChanged += new EventHandler(OnEditorTextChanged);
				Controls.Add(r);
				top += r.Height;

				// Nested replies are placed below their parent, shifted right by indent. They
				// share the same top counter, so the stack keeps growing downward.
				AddReplyEditors(replies[i].Replies, left + indent, ref top, number + (i + 1).ToString() + ".", "RE: " + prefix, parentSubject);
			}
		}

		/// <summary>
		/// Clears editor's controls
		/// </summary>
		void ClearEditors()
		{
			// Each text box has its handler detached and its Tag cleared before the controls are
			// removed.
			for (int i = 0; i < Controls.Count; ++i)
			{
				if (Controls[i] is TextBox)
				{
					TextBox t = Controls[i] as TextBox;
					t.Tag = null;
					t.TextChanged -= new EventHandler(OnEditorTextChanged);
				}
			}
			Controls.Clear();
		}

		void OnEditorTextChanged(object sender, EventArgs e)
		{
			TextBox t = sender as TextBox;
			if (t != null)
			{
				// The Tag is the annotation this box was built for, either the root or a reply.
				PDFAnnotation ann = (t.Tag as PDFAnnotation);
				ann.Contents = t.Text;
			}
		}


		#endregion
	}
}
