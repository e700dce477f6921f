using System;
using System.Xml;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
   /// <summary>
   /// Radio serializer for MusicMatchJukebox.</summary>
   /// <remarks>
   ///   <para>The XML serializer assumes the XML content has the following format:</para>
   ///   <para><pre>
   ///   &lt;radio&gt;
   ///   ... &lt;category name="savedStation"&gt;
   ///   ... ... &lt;station name="Station name" id="Station id"/&gt;
   ///   ... ... ... ...
   ///   ... &lt;/category&gt;
   ///   ... &lt;category name="General Top 40"&gt;
   ///   ... ... &lt;station name="Station name" id="Station id"/&gt;
   ///   ... ... ... ...
   ///   ... &lt;/category&gt;
   ///   ... ...
   ///   &lt;/radio&gt;
   ///   </pre></para>
   /// </remarks>
   public class MusicMatchRadioSerializer
   {
      /// <summary>
      /// Instantiates an XML radio serializer.
      /// </summary>
      /// <param name="xml">The XML formatted string.</param>
      public MusicMatchRadioSerializer(string xml)
      {
         m_xmlDocument = new XmlDocument();
         // Malformed XML throws here, so a serializer instance always holds a parsed document.
         m_xmlDocument.LoadXml(xml);
      }

      /// <summary>
      /// Returns a collection of IRadio represented as stations belonging 
      /// to the category named savedStation.
      /// </summary>
      public IRadioCollection MyStations
      {
         get
         {
            // "savedStation" is the category name under which the user's own stations are stored.
            return GetRadiosInCategory("savedStation");
         }
      }

      /// <summary>
      /// Returns a collection of IRadio represented as stations belonging to all categories
      /// except the one named savedStation.
      /// </summary>
      public IRadioCollection AllButMyStations
      {
         get
         {
            return GetRadiosNotInCategory("savedStation");
         }
      }

      private IRadioCollection GetRadiosInCategory(string category)
      {
         return GetRadios(category, false);
      }

      private IRadioCollection GetRadiosNotInCategory(string category)
      {
         return GetRadios(category, true);
      }

      private IRadioCollection GetRadios(string category, bool excludeCategory)
      {
         // The category name is inserted straight into the XPath literal, so a name containing a
         // single quote breaks the expression.
         string xpath = excludeCategory
            ? "/radio/category[not(@name='{0}')]/station" 
            : "/radio/category[@name='{0}']/station";

         IRadioCollection radios = new RadioCollection();

         XmlNodeList list = m_xmlDocument.SelectNodes(String.Format(xpath, category));

         foreach (XmlNode node in list)
         {
            // Each station must carry both name and id attributes; a missing one throws and aborts
            // the whole collection.
            string name = node.Attributes["name"].Value;
            string id = node.Attributes["id"].Value;

            // Genre is not there in a MusicMatch radio.
            string genre = null;
            // The station id is passed in the URL position of Radio.Create.
            radios.Add(Radio.Create(name, genre, id, MusicApplicationIds.MusicMatch.ToString()));
         }

         return radios;
      }

      private XmlDocument m_xmlDocument;
   }
}
