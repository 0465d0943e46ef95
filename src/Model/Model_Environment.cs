/*
 * Groups three output stream writers with the namespace, version and patch strings as public
 * fields.
 */
using System;
using System.IO;

namespace MassSHARD.Model
{
	public class Model_Environment
	{
		public StreamWriter sInterface;
		public StreamWriter sDriver;
		public StreamWriter sUpgrade;
		
		public string Namespace;
		public string Version;
		public string Patch;
	}
}
