/*
 * Product tree settings: a folder path and a suggestions block, each created with defaults.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class ProductTreeConfiguration
   {
      public string ProductTreePath { get; set; }

      public ProductTreeSuggestions Suggestions { get; set; }
      public ProductTreeConfiguration()
      {
         // A relative path, resolved against the process working directory.
         ProductTreePath = ".\\ProductTree";
         Suggestions = new ProductTreeSuggestions();
      }
   }

   public sealed class ProductTreeSuggestions
   {
      public bool Enabled { get; set; }
      public string ServerUri { get; set; }
      public int MinWeightChangeToSendNewRequestInGrams { get; set; }
      public int NumberOfSuggestions { get; set; }
      public int NumberOfRetriesWhenHandDetected { get; set; }
      public double MillisecondsBetweenRetriesWhenHandDetected { get; set; }

      /// <summary>
      /// Suggestions start disabled, with a 10 g weight threshold, 5 suggestions, and 2 retries
      /// 1000 ms apart when a hand is detected. ServerUri stays null.
      /// </summary>
      public ProductTreeSuggestions()
      {
         Enabled = false;
         MinWeightChangeToSendNewRequestInGrams = 10;
         NumberOfSuggestions = 5;
         NumberOfRetriesWhenHandDetected = 2;
         MillisecondsBetweenRetriesWhenHandDetected = 1000;
      }
   }
}
