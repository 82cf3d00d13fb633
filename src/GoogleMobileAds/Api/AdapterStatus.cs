/*
 * A read-only record of one adapter's initialization state, description and latency, built only
 * inside the library through the internal constructor.
 */
namespace GoogleMobileAds.Api {
  using GoogleMobileAds.Common;

  /// A class to store the initialization state, description, and latency for the adapter.
  public class AdapterStatus {
    /// Constructs an AdapterStatus on initialization.
    internal AdapterStatus(AdapterState state, string description, int latency) {
      InitializationState = state;
      Description = description;
      Latency = latency;

    }

    /// Getter for initializationState.
    public AdapterState InitializationState {
      // Private setters mean only this class can change the values after construction.
      get; private set;
    }

    /// Gets the description for the adapter.
    public string Description {
      get; private set;
    }

    /// The latency for the adapter.
    public int Latency {
      get; private set;
    }
  }
}
