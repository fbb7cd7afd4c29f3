/*
 * Shape of the XML license file that FNProductKey's file constructor deserializes into these four
 * fields.
 */
using System.Xml.Serialization;


[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/LicenseFile.xsd")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/LicenseFile.xsd", IsNullable=false)]
public class License
{
    
    public string CompanyName;

    public string ProductName;

    public string ProductCode;

    public string LicenseKey;
}
