using System.Web;

namespace LorbeNo
{
    /// <summary>
    /// An interface that a View needs to implement to support use of an ICharts control
    /// </summary>
    public interface ICharts
    {
        /// <summary>
        /// Prepare the data and get the page ready with the correct contextual information.
        /// </summary>
        void ShowView();

        /// <summary>
        /// Width in pixels of the chart.
        /// </summary>
        int GetWidth();

        /// <summary>
        /// Height in pixels of the chart.
        /// </summary>
        int GetHeight();
    }
}
