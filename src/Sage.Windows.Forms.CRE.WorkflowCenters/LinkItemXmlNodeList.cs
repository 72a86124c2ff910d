/*
 * Reads a named XML link file from this assembly's workflow page resources, parses it with DTD
 * validation and exposes every LinkItem element. All the work happens in the constructor.
 * Validated becomes true once a Links element is found; if none exists, an
 * InvalidOperationException escapes the constructor. DTD problems do not stop loading; each one is
 * appended to a log file instead.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Reflection;

namespace Sage.Windows.Forms.CRE.WorkflowCenters
{
	/// <summary>
	/// Summary description for LinkItemXmlNodeList.
	/// </summary>
	public class LinkItemXmlNodeList
	{
		private XmlNodeList _nodeList;
		private bool _bValidated;
		private string _sXmlLinkFile = "";

		public LinkItemXmlNodeList(string sXmlLinkFile)
		{
			_sXmlLinkFile = sXmlLinkFile;

			_CreateXmlNodeList();
		}

		private void ValidationCallback(object sender, ValidationEventArgs args) 
		{ 
			string sMessage = "Validation error loading: " + _sXmlLinkFile; //Validation errors are non-critical

			// The relative path resolves against the process's current directory. The file is
			// opened, appended to and closed once per validation error.
			StreamWriter logFile = File.AppendText(@".\ErrorLog.txt");
			logFile.WriteLine(sMessage);
			logFile.WriteLine(args.Message);
			logFile.Close();
		} 

		public XmlNodeList NodeList
		{
			get{return _nodeList;}
		}

		public bool Validated
		{
			get{return _bValidated;}
		}

		private void _CreateXmlNodeList()
		{
			XmlDocument doc = _CreateValidatedXmlLinkDoc();
			// The element list is taken from the loaded document, so it holds LinkItem elements at
			// any depth, in document order.
			_nodeList = doc.GetElementsByTagName("LinkItem");
			
			if (_nodeList == null)
			{
				_bValidated = false;
			}
		}

		private XmlDocument _CreateValidatedXmlLinkDoc()
		{
			XmlValidatingReader reader = null;

			XmlTextReader xtReader = null;

			XmlDocument doc;

			ValidationEventHandler validationHandler = new ValidationEventHandler(ValidationCallback);

			Assembly assembly    = Assembly.GetExecutingAssembly();
			Stream sXmlLinkStream = WorkflowUtilities.GetWorkflowPageResourceStream(assembly, _sXmlLinkFile);

			// Create the XML fragment to be parsed. 
			xtReader = new XmlTextReader (sXmlLinkStream);

			// Create the validating reader and specify DTD validation. 
			reader = new XmlValidatingReader(xtReader);
			reader.ValidationType = ValidationType.DTD;

			// Set the validation event handler.
			reader.ValidationEventHandler += validationHandler;
				
			doc = new XmlDocument();

			doc.Load(reader);
			// Closing the validating reader also closes the text reader and the resource stream.
			reader.Close();

			// At least one Links element must appear anywhere in the document for the file to
			// count as valid.
			XmlNodeList nodeList = doc.SelectNodes("//Links");

			if (nodeList.Count == 0)
			{
				string sMessage = "No \"Link\" node found in" + _sXmlLinkFile;
			
				_bValidated = false;
				
				throw new InvalidOperationException(sMessage);
			}
			else
			{
				_bValidated = true;

				return doc;
			}
		}
	}
}
