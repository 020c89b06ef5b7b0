/*
 * The class is empty, so deserializing into it reads no values.
 */
using System.Xml.Serialization;

public class XML_Tutorial
{
}
