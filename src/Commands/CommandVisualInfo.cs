using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;

namespace PowerSuite.ApplicationBase.Module.Commands
{
   /// <summary>
   /// Side-car to hold UI info which can't be specified using the CommandAttribute for CAB UI aware commands.
   /// This currently includes the command text and image.
   /// This is used by the ShellAdapter to build the UI and also stored on each command.
   /// </summary>
   public class CommandVisualInfo
   {
      /// <summary>
      /// The id of the command.
      /// </summary>
      public string EventName { get; set; }

      /// <summary>
      /// The id of the site the command was registered to.
      /// </summary>
      public string SiteName { get; set; }

      /// <summary>
      /// The text for the command.
      /// </summary>
      public string Text { get; set; }
      
      /// <summary>
      /// The image for the command.
      /// </summary>
      public System.Drawing.Image Image { get; set; }

      /// <summary>
      /// The tooltip text for the command.
      /// </summary>
      public string Tooltip { get; set; }

      /// <summary>
      /// The current status of the command.
      /// </summary>
      public CommandStatus CommandStatus { get; set; }
      
      /// <summary>
      /// Shortcut
      /// </summary>
      public Keys ShortCut { get; set; }

      /// <summary>
      /// Creates the command visual info out of site name.
      /// </summary>
      /// <param name="siteName">The site name.</param>
      public CommandVisualInfo(string siteName)
      {
         // Only the site is required here. Text, tooltip, image and event name are filled through
         // the chaining methods, e.g.
         // CommandVisualInfo.WithSite(site).WithText(text).BindTo(eventName).
         SiteName = siteName;
      }

      /// <summary>
      /// Statically creates the command visual info out of site name.
      /// </summary>
      /// <param name="siteName">The site name.</param>
      public static CommandVisualInfo WithSite(string siteName)
      {
         // Static entry point for a chain; equivalent to the constructor.
         return new CommandVisualInfo(siteName);
      }

      /// <summary>
      /// Withes the text.
      /// </summary>
      /// <param name="text">The text.</param>
      /// <returns>the same instace (bulker use API)</returns>
      public CommandVisualInfo WithText(string text)
      {
         Text = text;
         // Returns this same instance, not a copy, so every call in a chain edits one object.
         return this;
      }

      /// <summary>
      /// Withes the tooltip.
      /// </summary>
      /// <param name="text">The text.</param>
      /// <returns>the same instace (bulker use API)</returns>
      public CommandVisualInfo WithTooltip(string text)
      {
         Tooltip = text;
         return this;
      }

      /// <summary>
      /// Withes the image.
      /// </summary>
      /// <param name="image">The image.</param>
      /// <returns>the same instace (bulker use API)</returns>
      public CommandVisualInfo WithImage(System.Drawing.Image image)
      {
         Image = image;
         return this;
      }

      /// <summary>
      /// Binds to.
      /// </summary>
      /// <param name="eventName">Name of the event.</param>
      /// <returns>the same instace (bulker use API)</returns>
      public CommandVisualInfo BindTo(string eventName)
      {
         // EventName is the command id. CommandStatus and ShortCut have no chaining method and are
         // set through their properties.
         EventName = eventName;
         return this;
      }

   }
}
