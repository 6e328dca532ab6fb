/*
 * Deserializes a SupportedConversions document with XmlSerializer. It checks that source device
 * types, application types and localized texts come back in document order, with each id attribute
 * in id and the element text in Value.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PowerSuite.ApplicationBase.Module.DataObjects.DeviceConversionData;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class DeviceConversionDataTests
    {
        [Fact]
        public void SupportedConversionsAreReadFromXml()
        {
            const string xml = "<SupportedConversions>" +
                "<SourceDeviceTypes><DeviceType id='ATV61'/><DeviceType id='ATV71'/></SourceDeviceTypes>" +
                "<ApplicationTypes><ApplicationType id='Pump'>" +
                "<LocalizedInfo id='1033'>Pump control</LocalizedInfo><LocalizedInfo id='1031'>Pumpensteuerung</LocalizedInfo>" +
                "</ApplicationType><ApplicationType id='Fan'/></ApplicationTypes></SupportedConversions>";

            SupportedConversions conversions = (SupportedConversions)new XmlSerializer(typeof(SupportedConversions)).Deserialize(new StringReader(xml));

            Assert.Equal(new[] { "ATV61", "ATV71" }, conversions.SourceDeviceTypes.Select(type => type.id));
            Assert.Equal(new[] { "Pump", "Fan" }, conversions.ApplicationTypes.Select(type => type.id));
            // Only the first application type carries LocalizedInfo entries; Fan is an empty
            // element and is checked only for its id.
            Assert.Equal(new[] { "1033:Pump control", "1031:Pumpensteuerung" },
                conversions.ApplicationTypes[0].LocalizedInfo.Select(info => info.id + ":" + info.Value));
        }
    }
}
