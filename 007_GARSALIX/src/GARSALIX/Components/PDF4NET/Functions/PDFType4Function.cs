using System;
using System.Collections.Generic;
using System.Globalization;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using CanvasTextLayout;
using ByteGrids;


namespace GARSALIX.Components.PDF4NET.Functions
{

	#region PDFType4Function class

	/// <summary>
	/// Represents a PostScript calculator function PDF object.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Type 4(PostScript calculator) function represents an arbitrary function by means of PostScript code.
	/// This type of function is appropriate for high volume use on demand in situations where a function need not be implemented as a sample table.
	/// </para>
	/// <para>
	/// This function uses PostScript language of operators, as described in "Appendix F. Operator Summary".
	/// </para>
	/// </remarks>
	public class PDFType4Function: PDFFunction
	{
		// Deepest nesting of procedures run by if / ifelse.
		private const int MaxProcedureDepth = 128;

		/// <summary>
		/// One counter per thread, so evaluations on separate threads do not share the nesting
		/// limit.
		/// </summary>
		[ThreadStatic]
		private static int procedureDepth;

		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the PDFType4Function class.
		/// </summary>
		/// <param name="rawFunction">Represents a PDF function object.</param>
		internal PDFType4Function(PDFCosObject rawFunction) : base(rawFunction)
		{
		}


		/// <summary>
		/// Creates a new PDFType4Function
		/// </summary>
		public PDFType4Function() : base()
		{
			//Set the function type.
			this.RawFunction.Dictionary.SetInteger("/FunctionType", 4);
		}
        
		/// <summary>
		/// Creates a new PDFType4Function with specified data of stream.
		/// </summary>
		/// <param name="code">The array of stream.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <b>System.ArgumentNullException</b> is thrown if the <i>code</i> parameter is null.</exception>
		public PDFType4Function(byte[] code) : this()
		{
			this.Stream = code;
			//Set the function type.
			this.RawFunction.Dictionary.SetInteger("/FunctionType", 4);
		}

		#endregion
 
		#region Properties

		/// <summary>
		/// Gets or sets the data of PostScript steam.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// <b>System.ArgumentNullException</b> is thrown if tries to assign null to the property.
		/// </exception>
		public byte[] Stream
		{
			get
			{
				return base.RawFunction.Stream;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Stream", "Stream cannot be null.");
				}

				base.RawFunction.Stream = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Inputs are pushed in order and each output is popped into place from the end; N comes
		/// from Range, which must be present.
		/// </summary>
		internal double[] Evaluate4(double[] input)
		{
			int M = this.Domain.Length/2; //M = number of input dimensions represented by this Type 4 function.
			int N = this.Range.Length/2;  //N = number of output dimensions from the output range.
			
			// Fixed 128-slot stack shared by every nested procedure in this run.
			global::TextSupport.DoubleStack stack = new global::TextSupport.DoubleStack(128);	 // Stack is used to exec postScript.

			double[] vY= new double[N];       //The output of float array with same length of input array.
			
			for(int i=0; i<input.Length; i++)
				stack.Push(input[i]);
			
			byte[] PS_CODE = Stream;

			int i2 = 0;
			for (; i2 < PS_CODE.Length && global::PdfCore.PdfTokenizer.IsWhitespace(PS_CODE[i2]); i2++)
			{
			}
			if (i2 < PS_CODE.Length)
			{
				// Skip the brace that encloses the PostScript code.
				if (PS_CODE[i2] == '{') i2++;
				DoPostScript(PS_CODE, i2, stack);
			}

			for(int i=0; i<N; i++)
				vY[N-1-i]=stack.Pop();

			return vY;
		}


		/// <summary>
		/// Exec post script- This is a very tough task.
		/// </summary>
		private void DoPostScript(byte[] psCode, int startPosition, global::TextSupport.DoubleStack stack)
		{
			double v1;
			double v2;
			
			// Procedure bodies are kept in the order read; if and ifelse use the first one or two
			// and then clear the list.
			List<string> operationProcedures = new List<string>();

			// Loop to execute psCode.
			for (string op = GetPostScriptOp(psCode, ref startPosition); op.Length > 0; op = GetPostScriptOp(psCode, ref startPosition))
			{
				if (op == "{") 
				{
					int bracket = 1;
					System.Text.StringBuilder strBuf = new System.Text.StringBuilder();
					while (bracket > 0)
					{
						op = GetPostScriptOp(psCode, ref startPosition);
						// A missing closing brace at the end of the code finishes the procedure
						// with what was collected.
						if (op.Length == 0) bracket = 0;
						else if (op == "{") bracket++;
						else if (op == "}")
						{
							bracket--;
							// Blanks the final brace so it is neither stored with the body nor
							// matched as an operator below.
							if (bracket == 0) op = "";
						}
						strBuf.Append(op + " ");
					}
					operationProcedures.Add(strBuf.ToString());
				}

				if (op == "add") 
				{
					v1 = stack.Pop(); v2 = stack.Pop(); stack.Push(v2 + v1);
				}
				else if(op== "sub") 
				{
					v1 = stack.Pop(); v2 = stack.Pop(); stack.Push(v2-v1);
				}  
				else if(op== "mul") 
				{
					v1 = stack.Pop();  v2 = stack.Pop(); 
					stack.Push(v2 * v1);
				}
				else if(op== "div") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push(v2/v1);
				}  
				else if(op== "idiv") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					// Integer division truncates toward zero; a zero divisor throws
					// DivideByZeroException.
					stack.Push((int)v2/ (int) v1);
				} 
				else if(op== "mod") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push((int)v2% (int) v1);
				} 
				else if(op== "neg") 
				{
					v2 = stack.Pop();
					stack.Push(-v2);
				} 
				else if(op== "abs") 
				{
					v2 = stack.Pop(); 
					stack.Push(Math.Abs(v2));
				}  
				else if(op== "ceiling") 
				{
					v2 = stack.Pop();
					stack.Push(Math.Ceiling(v2));
				} 
				else if(op== "floor") 
				{
					v2 = stack.Pop();
					stack.Push(Math.Floor(v2));
				} 
				else if(op== "round") 
				{
					v2 = stack.Pop(); 
					stack.Push(Math.Round(v2));
				}  
				else if(op== "truncate") 
				{
					v2 = stack.Pop();
					stack.Push(Math.Truncate(v2));
				}
				else if(op== "sqrt") 
				{
					v2 = stack.Pop();
					stack.Push(Math.Sqrt(v2));
				} 
				else if(op== "sin") 
				{
					// PostScript angles are in degrees, so they are converted to radians for Math.
					v2 = stack.Pop() * Math.PI / 180.0;
					stack.Push(Math.Sin(v2)); 
				}
				else if(op== "cos") 
				{
					v2 = stack.Pop() * Math.PI / 180.0;
					stack.Push(Math.Cos(v2));
				}
				else if(op== "atan") 
				{
					// The result is an angle in degrees between 0 and 360.
					double num = 0.0;
					double den = 1.0;
					v1 = stack.Pop();v2 = stack.Pop();
					num = (double) v1;
					den = (double) v2;
					// Operands are passed as Atan2(first pushed, second pushed), and the result is
					// moved into 0 to 360 degrees.
					double res = Math.Atan2(den,num) * 180.0 / Math.PI;
					if (res < 0) res += 360.0;
					
					stack.Push(res);
				}
				else if(op== "exp") 
				{
					v1 = stack.Pop();v2 = stack.Pop();					
					stack.Push(Math.Pow(v2, v1));						
				} 
				else if(op== "ln") 
				{
					v2 = stack.Pop(); 
					stack.Push(Math.Log(v2));
				}
				else if(op== "log") 
				{
					v2 = stack.Pop();
					stack.Push(Math.Log10(v2));
				}
				else if(op== "cvi") 
					stack.Push(Math.Truncate( stack.Pop()));
				else if(op== "cvr") {
					v2 = stack.Pop();
					stack.Push(v2);
				}
				else if(op== "eq") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push(v2 == v1 ? 1 : 0);
				}
				else if(op== "ne") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push(v2 == v1 ? 0 : 1);
				} 
				else if(op== "gt") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push(v2 > v1 ? 1 : 0 );
				} 
				else if(op== "ge") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push(v2 >= v1 ? 1 : 0 );
				}  
				else if(op== "lt") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push(v2 < v1 ? 1 : 0 );
				}  
				else if(op== "le") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push(v2 <= v1 ? 1 : 0);
				}  
				else if(op== "and") 
				{
					v1 = stack.Pop();v2 = stack.Pop();
					stack.Push((int)v2 & (int)v1);
				} 
				else if(op== "or") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push((int)v2 | (int)v1);
				}  
				else if(op== "xor") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push((int)v2 ^ (int)v1);
				} 
				else if(op== "not") 
				{
					v2 = stack.Pop();
					if (v2 == 0 || v2 == 1)
						stack.Push(1 - v2);
					else
						stack.Push(~(int)v2);
				} 
				else if(op== "bitshift") 
				{
					int shift;
					int intVal;
					shift = (int) stack.Pop();
					intVal = (int) stack.Pop();
					if (shift > 0) 
						stack.Push(intVal << shift);
					else 
						stack.Push(intVal >> -shift);
				} 
				else if(op== "true") 
					stack.Push(1.0);
				else if(op== "false") 
					stack.Push(0.0);
				else if(op== "if") 
				{
					int test = (int)stack.Pop();
					// Only exactly 1 counts as true; any other value skips the procedure. The
					// stored bodies are cleared either way.
					if (test == 1 && operationProcedures.Count>0) 
					{
						byte[] psSubCode= CharacterMap.TextEncoding.GetBytes(operationProcedures[0]);
						RunProcedure(psSubCode, stack);
					}
					operationProcedures.Clear();
				} 
				else if(op== "ifelse") 
				{
					int test = (int)stack.Pop();
					if (operationProcedures.Count>1) 
					{
						byte[] psSubCode = null;
						if (test == 1)
							psSubCode = CharacterMap.TextEncoding.GetBytes(operationProcedures[0]); 
						else 
							psSubCode = CharacterMap.TextEncoding.GetBytes(operationProcedures[1]); 
						
						RunProcedure(psSubCode, stack);
						operationProcedures.Clear();							
					}
				} 
				else if(op== "pop") 
					stack.Pop();
				else if(op== "exch") 
				{
					v1 = stack.Pop();v2 = stack.Pop(); 
					stack.Push(v1); 
					stack.Push(v2);
				} 
				else if(op== "dup") 
				{
					v2 = stack.Peek();
					stack.Push(v2);
				} 
				else if(op== "copy") 
				{
					int num;
					num = (int)stack.Pop();
					// A count outside 0 to the stack depth is dropped silently after it has been
					// popped.
					if (num >= 0 && num <= stack.Count)
					{
						int sz = stack.Count - num;
						for(int i=0; i<num; i++)
							stack.Push(stack[sz+i]);
					}
				} 
				else if(op== "index") 
				{
					int pos;
					pos = (int)stack.Pop();
					if (pos >= 0 && pos < stack.Count)
						stack.Push(stack[stack.Count-pos-1]);
				} 
				else if(op== "roll") 
				{
					int cnt = (int)stack.Pop();
					int roll = (int)stack.Pop();
					stack.Rotate(roll, cnt);
				}
				else 
				{
					double tmp = 0;
					// Unrecognised tokens that are not numbers are ignored; parsing is
					// culture-invariant, so "0.5" reads the same on every machine.
					if (double.TryParse(op, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out tmp))
						stack.Push(tmp);
				}
			} 
		}

		private void RunProcedure(byte[] psSubCode, global::TextSupport.DoubleStack stack)
		{
			// Past the depth limit the procedure is skipped without any error, leaving the stack
			// as it was.
			if (procedureDepth >= MaxProcedureDepth)
				return;

			procedureDepth++;
			try
			{
				DoPostScript(psSubCode, 0, stack);
			}
			finally
			{
				procedureDepth--;
			}
		}

		private string GetPostScriptOp(byte[] psCode, ref int tokenPosition)
		{
			while (tokenPosition < psCode.Length && global::PdfCore.PdfTokenizer.IsWhitespace(psCode[tokenPosition]))
				tokenPosition++;
			if (tokenPosition >= psCode.Length)
				return "";
			int start = tokenPosition;

			while (tokenPosition < psCode.Length && !global::PdfCore.PdfTokenizer.IsWhitespace(psCode[tokenPosition]))
				tokenPosition++;
			// Tokens split on whitespace only, so "{add}" stays one token and matches no operator.
			return CharacterMap.TextEncoding.GetString(psCode, start, tokenPosition - start);
		}
		#endregion
	}

	#endregion
}
