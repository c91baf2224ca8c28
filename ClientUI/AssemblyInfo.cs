using System; using Common; using Model; using CCM;
using System.Reflection;
namespace ClientUI
{
    public class AssemblyInfo
    {
        private System.Type myType;
        public AssemblyInfo()
        {
            myType = typeof(Program);
        }
        public string Product
        {
            get
            {
                Type attributeType = typeof(AssemblyProductAttribute);
                object[] attributes = myType.Assembly.GetCustomAttributes(attributeType, false);
                AssemblyProductAttribute attribute = (AssemblyProductAttribute)attributes[0];
                return attribute.Product;
            }
        }
        public string Title
        {
            get
            {
                Type attributeType = typeof(AssemblyTitleAttribute);
                object[] attributes = myType.Assembly.GetCustomAttributes(attributeType, false);
                AssemblyTitleAttribute attribute = (AssemblyTitleAttribute)attributes[0];
                return attribute.Title;
            }
        }
        public string Version
        {
            get
            {
                return myType.Assembly.GetName().Version.ToString();
            }
        }
    }
}
