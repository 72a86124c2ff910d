/*
 * On activation, hands each setup task's default settings to DefaultOverridesXmlCreator one child
 * node at a time, tagging each with the task's ID attribute.
 */
using System.Windows.Forms;
using System.Xml;
using System.Resources;

using Sage.Business.CRE;
using Sage.Business.CRE.SetupCentral;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CRE.Shared;

namespace Sage.Windows.Forms.CRE.SetupCentral 
{
	  /// <summary>
	  /// Establish Default Settings
	  /// </summary>
	  public class EstablishDefaultSettingsElement : NonUIElementsBase 
	  {
        #region Public/Protected Methods

		    public EstablishDefaultSettingsElement(object oWorkingSet) : base(oWorkingSet)
		    {
		    }

		    /// <summary>
		    /// Writes the default settings of each setup task when the element becomes active.
		    /// </summary>
		    public override bool OnElementActivate()
		    {
			      ConfigurationService config = new ConfigurationService();
			      foreach (string id in config.SetupTasks)
			      {
				        XmlNode taskNode = config.GetTaskConfiguration(id);
				        if (taskNode != null)
				        {
					          XmlNodeReader reader = new XmlNodeReader(taskNode);
					          reader.MoveToContent();

					          // The leading // searches the task node's whole document, and
					          // SelectSingleNode takes only the first DefaultSettings match.
					          XmlNode defaultSettingsNode = taskNode.SelectSingleNode("//DefaultSettings");
					          if (defaultSettingsNode != null)
					          {
						            DefaultOverridesXmlCreator creator = new DefaultOverridesXmlCreator();
						            foreach (XmlNode childNode in defaultSettingsNode.ChildNodes)
						            {
							              // The reader sits on the task element, so reader["ID"]
							              // is that element's ID attribute. Every child node is
							              // passed on, including comment and text nodes.
							              creator.WriteSingleNode(reader["ID"], childNode);
						            }
					          }
				        }
			      }
			      return base.OnElementActivate ();
		    }
		    #endregion
	  }
}
