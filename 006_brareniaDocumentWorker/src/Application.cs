#region

using System;
using System.IO;
using System.Reflection;
using brarenia.DocumentWorker.Config;
using log4net;

#endregion

namespace brarenia.DocumentWorker
{
	internal class Application
	{
		#region Static Fields

		private static readonly ILog Log = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);
		#endregion Static Fields

		#region Methods

		private static int Main(string[] args) {
			bool debug = false;

			//Check parameters
			if (args == null || args.Length == 0) {
				return (int)brareniaReturnValues.NoStartparamerter; //no parameters
			}

			//Check path
			if (string.IsNullOrEmpty (args [0])) {
				return (int)brareniaReturnValues.NoStartparamerter; //no path
			}

			//Check file
			if (!File.Exists (args [0])) {
				return (int)brareniaReturnValues.JsonFileNotFound; //Filepath doesn't exist
			}

			//Check debug option
			if (args.Length == 2) {
				debug = true;
			}

			var s = string.Empty;

			//Read file
			try {
				var sr = new StreamReader (args [0]);
				s = sr.ReadToEnd ();
				sr.Close ();
			} catch (Exception) {
				return (int)brareniaReturnValues.JsonFileNotRead;
			}

			if (string.IsNullOrEmpty (s)) {
				return (int)brareniaReturnValues.JsonFileEmpty; //no json
			}

			//Initialize main process
			try {
				var p = new brareniaDocumentWorkerBase ();
				return p.FullService (s,debug);
			}
			catch (Exception) {
				// Any exception from the service run, not only from its construction, returns -5.
				return (int)brareniaReturnValues.Error; //error in initialization
			}

			//everything went fine
			return (int)brareniaReturnValues.OK;
		}

		#endregion Methods
	}
}
