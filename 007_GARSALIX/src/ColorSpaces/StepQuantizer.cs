/*
 * Builds the quantization step for each tile and component from the Qstep parameter text. The text
 * is read as tokens: a token starting with 'c' or 't' selects components or tiles, any other token
 * is a positive step applied to the current selection, and the selection is then cleared. When no
 * default step results, one comes from the default parameter list or is promoted from tile 0,
 * component 0.
 */
using System;

namespace ColorSpaces
{
	internal sealed class StepQuantizer : App.Buffering.ModuleSpec
	{
		internal StepQuantizer(int nt, int nc, byte type) : base(nt, nc, type)
		{
		}

		internal StepQuantizer(int nt, int nc, byte type, Tiff.ParameterCollection pl) : base(nt, nc, type)
		{
			string qstep = pl.GetParameter("Qstep");
			if (qstep == null)
				throw new System.ArgumentException("Qstep option not specified");
			Grouping.OptionParser.TokenEnumerator tokens = new Grouping.OptionParser.TokenEnumerator(qstep);
			byte specType = 0;
			bool[] tileIndices = null;
			bool[] componentIndices = null;
			while (tokens.HasMoreTokens())
			{
				string word = tokens.NextToken().ToLower();
				// NextToken never returns an empty string, so word[0] always exists.
				switch (( word )[0])
				{
					case 'c':
						componentIndices = App.Buffering.ModuleSpec.ParseIndices(word, ComponentCount);
						// specType 1 means components only, 2 tiles only and 3 both, so a 'c'
						// token after a 't' token gives 3.
						specType = (byte) (specType == 2?3:1);
						break;
					case 't':
						tileIndices = App.Buffering.ModuleSpec.ParseIndices(word, TileCount);
						specType = (byte) (specType == 1?3:2);
						break;
					default: 
						float step;
						try
						{
							step = float.Parse(word);
						}
						catch (System.FormatException)
						{
							throw new System.ArgumentException("Bad parameter for -Qstep option : " + word);
						}
						if (step <= 0f)
							throw new System.ArgumentException("Normalized base step must be positive : " + step);
						// Example: "0.5 t1 0.25" sets 0.5 as the default, then 0.25 as the default
						// of every tile flagged by the t1 token.
						if (specType == 0)
							this.SetDefault(step);
						else if (specType == 2)
						{
							if (tileIndices != null)
							{
								for (int t = tileIndices.Length - 1; t >= 0; t--)
								{
									if (tileIndices[t])
										this.SetTileDefault(t, step);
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
										SetComponentDefault(comp, step);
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
											this.SetTileComponentValue(t, comp, step);
									}
								}
							}
						}
						specType = 0;
						tileIndices = null;
						componentIndices = null;
						break;
				}
			}
			// If no bare step was given and any tile-component pair is still marked 0, that pair
			// needs the step from the default parameter list.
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
					this.SetDefault(float.Parse(pl.DefaultParameterList.GetParameter("Qstep")));
					return ;
				}
				// Every pair has a specific step, so the step of tile 0, component 0 becomes the
				// default, and the setting it came from is removed below.
				this.SetDefault(this.GetTileComponentValue(0, 0));
				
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
