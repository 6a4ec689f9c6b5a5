/*
 * Owns one Ad for a scene object and pushes its size, position and type to it. OnEnable creates
 * the Ad on first enable and shows it. FixedUpdate then sends a resize or move only when a dirty
 * flag is set, and asks for a fresh ad every adRenewDelay seconds. OnDisable hides the banner and
 * OnDestroy unregisters it.
 */
using UnityEngine;
using AdMob;

namespace AdMob
{
	public class AdSpace : MonoBehaviour {
		
		#region Private status data
		private Ad _ad = null;
		private float _renewTime; // When the next ad is asked for
		#endregion
		
		
		#region Inspector Tweakables
		[SerializeField] private AdAnchor _anchor; // Will get passed to the ap
		public bool useWorldPositionInstead = false; // Uses World position in ViewportPoint (Super for NGUI integration)
		public float adRenewDelay = 30.0f;
		[SerializeField] private Vector3 _viewPortSize = new Vector3(0.75f, 0.16f, 0f); // Size down/resize
		[SerializeField] private Vector3 _viewPortPosition = new Vector3(0f, 0f, 0f); // Pos down/resize
		[SerializeField] private AdType _adType = AdType.AUTO; // Will define ad to be used
		
		/// <summary>
		/// Both flags start true, so the first FixedUpdate after the ad exists sends the inspector
		/// values.
		/// </summary>
		private bool _sizeUpdate = true, _positionUpdate = true;
		#endregion
		
		#region Properties
		public AdAnchor anchor {
			get { return _anchor; }
			set {
				_anchor = value;
				if(_ad != null)
				{
					_ad.anchor = _anchor;
				}
			}
		}
		#endregion
		
		#region Public methods
		/// <summary>
		/// Clamps negative width or height to 0 and keeps z. For example, (-0.2, 0.16, 0) becomes
		/// (0, 0.16, 0).
		/// </summary>
		void AbsoluteSize()
		{
			if(_viewPortSize.x < 0f)
				_viewPortSize = new Vector3(0f, _viewPortSize.y, _viewPortSize.z);
			if(_viewPortSize.y < 0f)
				_viewPortSize = new Vector3(_viewPortSize.x, 0f, _viewPortSize.z);
		}

		public Vector3 size
		{
			get {
				AbsoluteSize();
				return _viewPortSize;
			}
			set
			{
				// Only a different value marks the size dirty, and the clamp runs after the
				// comparison.
				if(_viewPortSize != value)
					_sizeUpdate = true;
				_viewPortSize = value;
				AbsoluteSize();
			}
		}
		
		public Vector3 position
		{
			get {
				if(useWorldPositionInstead)
				{
					// Each read overwrites the stored position from the transform, but this path
					// never sets _positionUpdate.
					_viewPortPosition = Camera.main.WorldToViewportPoint(this.transform.position);
				}
				return _viewPortPosition;
			}
			set {
				if(_viewPortPosition != value)
					_positionUpdate = true;
				_viewPortPosition = value;
			}
		}
		
		// Use this for initialization
		void Start () {
			
		}
		
		void FixedUpdate() {
			
			if(_ad == null) return;
			
			if(_sizeUpdate)
			{
				_sizeUpdate = false;
				_ad.Resize(size.x, size.y);
			}
			if(_positionUpdate)
			{
				_positionUpdate = false;
				_ad.Translate(position.x, position.y);
			}
			// The first deadline is set in OnEnable. With a 30-second delay, the first request
			// comes 30 seconds after creation and then one comes every 30 seconds.
			if(Time.time >= _renewTime)
			{
				_renewTime = Time.time + adRenewDelay;
				_ad.RequestNewAd(_adType);
			}
		}
		
		void OnDisable()
		{
			if(_ad == null) return;
			_ad.Hide();
		}
		
		void OnDestroy() {
			if(_ad == null) return;
			
			_ad.Destroy();
		}
		
		void OnEnable()
		{
			// The Ad is built once per component. Later enables reuse it and keep the old renew
			// deadline.
			if(_ad == null) {
				_ad = new Ad(_adType);
				_renewTime = Time.time + adRenewDelay;
			}
			_ad.anchor = _anchor;
			_ad.Show();
		}
	}
}
#endregion
