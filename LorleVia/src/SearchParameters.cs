/*
 * Renders the inherited search settings as one line of text, writing a trace entry first and then
 * the keywords, the search type's enum name and the sites.
 */
namespace LorleVia {
  using System;
  using System.Linq;
  using System.Text;

  using VD.Core.Instrumentation;
  using VD.Core.Video.Search;

  public class SearchParameters : SearchParams {
    private static readonly Logger logger = Logger.Instance;

    public override string ToString() {
      logger.Trace("SearchParameters.ToString");

      StringBuilder s = new StringBuilder();

      s.Append("SearchParameters: ");
      s.AppendFormat("Keywords={0} ", this.Keywords);
      s.AppendFormat("Type={0} ", Enum.GetName(typeof(SearchType), this.Type));
      s.Append("Sites=");

      foreach (String site in this.Sites) {
        // Each site, including the last, gets a trailing semicolon, so sites "a" and "b" render as
        // "a;b;".
        s.AppendFormat("{0};", site);
      }

      return s.ToString();
    }
  }
}
