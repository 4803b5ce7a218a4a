/*
 * Builds the quantization type ("reversible", "_derived" or "expounded") for each tile and
 * component from the Qtype parameter, with the same 'c' and 't' selection tokens as the step
 * specification. Without Qtype, the default is "reversible" when the lossless parameter is "on"
 * and "expounded" otherwise. When the tokens leave no default, that same rule fills it if any pair
 * still needs one; otherwise the type of tile 0, component 0 is promoted.
 */
using System;

namespace ErrorCorrection
{
	internal sealed class TypeQuantizer : App.Buffering.ModuleSpec
	{
		internal TypeQuantizer(int nt, int nc, byte type) : base(nt, nc, type)
		{
		}

		internal TypeQuantizer(int nt, int nc, byte type, Tiff.ParameterCollection pl) : base(nt, nc, type)
		{
			string qtype = pl.GetParameter("Qtype");
			if (qtype == null)
			{
				// GetBooleanParameter is true only for the exact text "on".
				if (pl.GetBooleanParameter("lossless"))
				{
					this.SetDefault("reversible");
					return ;
				}
				this.SetDefault("expounded");
				return ;
			}
			Grouping.OptionParser.TokenEnumerator tokens = new Grouping.OptionParser.TokenEnumerator(qtype);
			byte specType = 0;
			bool[] tileIndices = null;
			bool[] componentIndices = null;
			while (tokens.HasMoreTokens())
			{
				string word = tokens.NextToken().ToLower();
				switch (( word )[0])
				{
					case 'c':
						componentIndices = App.Buffering.ModuleSpec.ParseIndices(word, ComponentCount);
						specType = (byte) (specType == 2?3:1);
						break;
					case 't':
						tileIndices = App.Buffering.ModuleSpec.ParseIndices(word, TileCount);
						specType = (byte) (specType == 1?3:2);
						break;
					default: 
						// Both sides are upper-cased, so the three accepted words match in any
						// case, and any other word is rejected.
						if (!(word.ToUpper().Equals("reversible".ToUpper()) || word.ToUpper().Equals("_derived".ToUpper()) || word.ToUpper().Equals("expounded".ToUpper())))
							throw new System.ArgumentException("Unknown parameter for '-Qtype' option: " + word);
						// With lossless on, only "reversible" is allowed, whether as the default
						// or for a selected tile or component.
						if (pl.GetBooleanParameter("lossless"))
							if (word.ToUpper().Equals("_derived".ToUpper()) || word.ToUpper().Equals("expounded".ToUpper()))
								throw new System.ArgumentException("Cannot use non reversible quantization with '-lossless' option");
						// Example: "t0 reversible expounded" makes tile 0 default to reversible
						// and everything else default to expounded.
						if (specType == 0)
							this.SetDefault(word);
						else if (specType == 2)
						{
							if (tileIndices != null)
							{
								for (int t = tileIndices.Length - 1; t >= 0; t--)
								{
									if (tileIndices[t])
										this.SetTileDefault(t, word);
								}
							}
						}
						else if (specType == 1)
						{
							if (componentIndices != null)
							{
								for (int comp = componentIndices.Length - 1; comp >= 0; comp--)
								{
									if (componentIndices[comp])
										SetComponentDefault(comp, word);
								}
							}
						}
						else if (tileIndices != null)
						{
							for (int t = tileIndices.Length - 1; t >= 0; t--)
							{
								if (componentIndices != null)
								{
									for (int comp = componentIndices.Length - 1; comp >= 0; comp--)
									{
										if (tileIndices[t] && componentIndices[comp])
											this.SetTileComponentValue(t, comp, word);
									}
								}
							}
						}
						// The selection is cleared after each type word, so a selection never
						// carries over to the next word.
						specType = 0;
						tileIndices = null;
						componentIndices = null;
						break;
				}
			}
			if (GetDefault() == null)
			{
				int defaultCount = 0;
				for (int t = nt - 1; t >= 0; t--)
				{
					for (int comp = nc - 1; comp >= 0; comp--)
						if (SpecTypes[t][comp] == 0)
							defaultCount++;
				}
				if (defaultCount != 0)
				{
					if (pl.GetBooleanParameter("lossless"))
					{
						this.SetDefault("reversible");
						return ;
					}
					this.SetDefault("expounded");
					return ;
				}
				this.SetDefault(this.GetTileComponentValue(0, 0));
				
				// SpecTypes[0][0] tells where the promoted type came from, and that setting is
				// removed so the pair falls back to the default.
				switch (SpecTypes[0][0])
				{
					
					default: 
						return ;
					
					case 2: 
						for (int comp = nc - 1; comp >= 0; comp--)
						{
							if (SpecTypes[0][comp] == 2)
								SpecTypes[0][comp] = 0;
						}
						TileDefaults[0] = null;
						return ;
					
					case 1: 
						for (int t = nt - 1; t >= 0; t--)
						{
							if (SpecTypes[t][0] == 1)
								SpecTypes[t][0] = 0;
						}
						ComponentDefaults[0] = null;
						return ;
					
					case 3: 
						break;
					
				}
				SpecTypes[0][0] = 0;
				TileComponentValues["t0c0"] = null;
			}
		}
	}
}
