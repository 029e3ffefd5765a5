/*
 * Event argument classes that carry data from map interactions to handlers. A right-click is
 * captured as both control pixel coordinates and geographic coordinates. Item click and move args
 * hold a reference to the EvrovoMapItem and read its identifiers through that reference on every
 * property access, so handlers see the item's values at read time rather than at raise time.
 * Selection args either wrap the list of changed items or store a coordinate list, optionally with
 * a radius, in one shared field.
 */
namespace Evrovo
{
    using System.Collections.Generic;
    using PeldaRix;

    /// <summary>
    /// The constructor captures all four values once and exposes them only through getters, so the
    /// args cannot change after the event is raised.
    /// </summary>
    public class EvrovoMapRightClickEventArgs : System.EventArgs
    {
        /// <summary>
        /// X coordinate of the mouse in the control.
        /// </summary>
        private int mouseX;

        /// <summary>
        /// Y coordinate of the mouse in the control.
        /// </summary>
        private int mouseY;

        /// <summary>
        /// Latitude of the clicked point.
        /// </summary>
        private double clickLatitude;

        /// <summary>
        /// Longitude of the clicked point.
        /// </summary>
        private double clickLongitude;

        /// <summary>
        /// Initializes a new instance of the EvrovoMapRightClickEventArgs class.
        /// </summary>
        /// <param name="x">
        /// X coordinate of the mouse in the control.
        /// </param>
        /// <param name="y">
        /// Y coordinate of the mouse in the control.
        /// </param>
        /// <param name="latitude">
        /// Latitude of the clicked point.
        /// </param>
        /// <param name="longitude">
        /// Longitude of the clicked point.
        /// </param>
        public EvrovoMapRightClickEventArgs(int x, int y, double latitude, double longitude)
        {
            // Values are stored as passed, with no range check on the pixel or geographic
            // coordinates.
            this.mouseX = x;
            this.mouseY = y;
            this.clickLatitude = latitude;
            this.clickLongitude = longitude;
        }

        /// <summary>
        /// Gets X coordinate of the mouse in the control.
        /// </summary>
        public int x
        {
            // Returns the stored pixel X; it is not recomputed from latitude or longitude.
            get
            {
                return this.mouseX;
            }
        }

        /// <summary>
        /// Gets Y coordinate of the mouse in the control.
        /// </summary>
        public int y
        {
            get
            {
                return this.mouseY;
            }
        }

        /// <summary>
        /// Gets latitude of the clicked point.
        /// </summary>
        public double latitude
        {
            get
            {
                return this.clickLatitude;
            }
        }

        /// <summary>
        /// Gets longitude of the clicked point.
        /// </summary>
        public double longitude
        {
            get
            {
                return this.clickLongitude;
            }
        }
    }

    /// <summary>
    /// Every property reads through the wrapped map item, so constructing with a null item makes
    /// each getter throw NullReferenceException.
    /// </summary>
    public class EvrovoMapItemClickEventArgs : System.EventArgs
    {
        /// <summary>
        /// MapItem that has been clicked.
        /// </summary>
        private EvrovoMapItem mapItem;

        /// <summary>
        /// Initializes a new instance of the EvrovoMapItemClickEventArgs class.
        /// </summary>
        /// <param name="mapItem">
        /// MapItem that has been clicked.
        /// </param>
        public EvrovoMapItemClickEventArgs(EvrovoMapItem mapItem)
        {
            this.mapItem = mapItem;
        }

        /// <summary>
        /// Gets MapItem that has been clicked.
        /// </summary>
        public EvrovoMapItemIdentifier MapItemId
        {
            get
            {
                // Read from the item on each access rather than copied in the constructor.
                return this.mapItem.MapItemId;
            }
        }

        /// <summary>
        /// Gets indicates whether the clicked item should be selected in
        /// the worksheet.
        /// </summary>
        public bool ScrollToDataRow
        {
            get
            {
                return this.mapItem.ScrollToDataRow;
            }
        }

        /// <summary>
        /// Gets hyperlink column id if the item was clicked on a
        /// hyperlink.
        /// </summary>
        public int HyperlinkColumn
        {
            get
            {
                // Exposes the item's ClickHyperlinkColumn under the name HyperlinkColumn.
                return this.mapItem.ClickHyperlinkColumn;
            }
        }

        /// <summary>
        /// Gets data row containing the clicked map item.
        /// </summary>
        public EvrovoDataItemIdentifier DataItemId
        {
            get
            {
                // Identifies the data row through the item, not through a value captured at
                // construction.
                return this.mapItem.DataItemId;
            }
        }
    }

    /// <summary>
    /// The new position is captured at construction, while the item and row identifiers are read
    /// live from the wrapped item.
    /// </summary>
    public class EvrovoMapItemMoveEventArgs : System.EventArgs
    {
        /// <summary>
        /// MapItem that has been moved.
        /// </summary>
        private EvrovoMapItem mapItem;

        /// <summary>
        /// New position of the map item.
        /// </summary>
        private LatitudeLongitude newPosition;

        /// <summary>
        /// Initializes a new instance of the EvrovoMapItemMoveEventArgs class.
        /// </summary>
        /// <param name="mapItem">
        /// MapItem that has changed.
        /// </param>
        /// <param name="newPosition">
        /// New position of the map item.
        /// </param>
        public EvrovoMapItemMoveEventArgs(EvrovoMapItem mapItem, LatitudeLongitude newPosition)
        {
            this.mapItem = mapItem;
            // Kept separately because handlers need the target position alongside the item.
            this.newPosition = newPosition;
        }

        /// <summary>
        /// Gets MapItem that changed.
        /// </summary>
        public EvrovoMapItemIdentifier MapItemId
        {
            get
            {
                return this.mapItem.MapItemId;
            }
        }

        /// <summary>
        /// Gets new position of the map item.
        /// </summary>
        public LatitudeLongitude NewPosition
        {
            get
            {
                return this.newPosition;
            }
        }

        /// <summary>
        /// Gets data row containing the changed map item.
        /// </summary>
        public EvrovoDataItemIdentifier DataItemId
        {
            get
            {
                return this.mapItem.DataItemId;
            }
        }
    }

    /// <summary>
    /// The list reference is kept, not copied, so edits made to it by the raiser or by one handler
    /// are visible to every other handler reading MapItems.
    /// </summary>
    public class EvrovoMapItemSelectionChangeEventArgs : System.EventArgs
    {
        /// <summary>
        /// MapItems whose selection has changed.
        /// </summary>
        private List<EvrovoMapItem> mapItems;

        /// <summary>
        /// Initializes a new instance of the EvrovoMapItemSelectionChangeEventArgs class.
        /// </summary>
        /// <param name="mapItems">
        /// MapItems that have changed.
        /// </param>
        public EvrovoMapItemSelectionChangeEventArgs(List<EvrovoMapItem> mapItems)
        {
            this.mapItems = mapItems;
        }

        /// <summary>
        /// Gets MapItems that changed.
        /// </summary>
        public List<EvrovoMapItem> MapItems
        {
            get
            {
                return this.mapItems;
            }
        }
    }

    /// <summary>
    /// A single field serves two selection shapes: a coordinate list on its own, or a center list
    /// plus a radius.
    /// </summary>
    public class EvrovoMapSelectionChangeEventArgs : System.EventArgs
    {
        private List<LatitudeLongitude> coordinates;
        /// <summary>
        /// Stays 0.0 when the list-only constructor is used.
        /// </summary>
        private double radius;

        public EvrovoMapSelectionChangeEventArgs(List<LatitudeLongitude> coordinates)
        {
            this.coordinates = coordinates;
        }

        /// <summary>
        /// The center arrives as a list and is stored in the same field that Coordinates returns.
        /// </summary>
        public EvrovoMapSelectionChangeEventArgs(List<LatitudeLongitude> center, double radius)
        {
            this.coordinates = center;
            this.radius = radius;
        }

        public List<LatitudeLongitude> Coordinates
        {
            get
            {
                return this.coordinates;
            }
        }

        /// <summary>
        /// Returns the same list as Coordinates; which reading applies depends on which constructor
        /// built the args.
        /// </summary>
        public List<LatitudeLongitude> Center
        {
            get
            {
                return this.coordinates;
            }
        }

        public double Radius
        {
            get
            {
                // Returns 0.0 unless the center-and-radius constructor set it.
                return this.radius;
            }
        }
    }
}
