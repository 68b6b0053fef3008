/*
 * One HUD entry per magazine socket. A bullet socket shows an ammo fill slider with a count or
 * percentage; a battery socket sets its payload's texture amount. Insertion and removal are
 * animated with DOTween. The displayer sets SocketReference and calls Initialize once, then calls
 * UpdateSocketInfo on magazine updates and the animate methods on payload changes. The *Completed
 * methods play sounds and refresh the display; several methods read socketReference.payload
 * unchecked and so need a socket with a payload.
 */
using UnityEngine;
using UnityEngine.UI;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using DG.Tweening;
using TMPro;

namespace SYSALIN.Client.Player.HUD
{
  public class AmmoSocketEntry : MonoBehaviour
  {

    /// <summary>
    /// Set once: assignments are ignored after a socket is stored, though the public field below
    /// can still be written directly.
    /// </summary>
    public CarryablesSocket SocketReference
    {
      get => socketReference;
      set
      {
        if (socketReference == null)
        {
          socketReference = value;
        }
      }
    }

    public CarryablesSocket socketReference;
    [SerializeField] public Transform       containerGroup;
    [SerializeField] public Vector3         containerAnimOffset;
    [SerializeField] public float            containerAnimDuration;
    [SerializeField] public CanvasGroup     insertedCanvasGroupGlow;
    [SerializeField] public Image           ammoSlider;
    [SerializeField] public bool            showPercentage;
    [SerializeField] public TMP_Text        ammoAmountLabel;
    [SerializeField] public float           startDelay;

    [SerializeField] public CanvasGroup     canvasGroup;
    [SerializeField] public float           transitionTime;
    [SerializeField] public Color           flashColor;
    [SerializeField] public float           flashTime;
    public Color _defaultColor;
    public Color _defaultLabelColor;
    [SerializeField] public Image           icon;
    [SerializeField] public Image           reloadingIcon;
    [SerializeField] public bool            playGatlinSocketSounds;
    [SerializeField] public bool            playBatterySocketSounds;

    //---------------
    // Cache
    //---------------
    public float    _lastFill;

    // Transformation
    public Vector3 _containerDefaultPos;

    //---------------
    // Unity Funcs
    //---------------

    public void Awake()
    {
      _defaultLabelColor = ammoAmountLabel.color;
      _defaultColor = icon.color;
      ammoAmountLabel.text = "";
    }

    public void Initialize(CarryablesSocket socket)
    {
      // Resting position of the container. The insert slide ends here and removal restores it, so
      // this must run before AnimateSocketInserted.
      _containerDefaultPos = containerGroup.localPosition;
    }

    //---------------------
    // Animation
    //---------------------

    public void AnimateSocketInserted()
    {
      socketReference.payload!.Rigidbody.textureAmount = 1.0f;

      // Running tweens on all three targets are killed so a repeated insert restarts from known
      // values.
      socketReference.payload.transform!.DOKill();
      containerGroup.DOKill();
      insertedCanvasGroupGlow.DOKill();

      socketReference.payload.transform.DOScale(Vector3.one, containerAnimDuration).SetDelay(0.1f);

      // Move the objects
      Sequence seq = DOTween.Sequence();

      // The container jumps to rest plus containerAnimOffset, then slides back over
      // containerAnimDuration.
      containerGroup.localPosition = _containerDefaultPos;
      containerGroup.localPosition += containerAnimOffset;
      seq.Insert(0, containerGroup.DOLocalMove(_containerDefaultPos, containerAnimDuration));
      socketReference.payload.transform!.localScale = Vector3.one;
      insertedCanvasGroupGlow.alpha = 0;
      // The glow fades in over the first quarter and out over the last quarter. With a 1 second
      // duration it rises from 0 to 0.25 and falls from 0.75 to 1.0, and the entry then
      // punch-scales for 0.2 seconds.
      seq.Insert(0, insertedCanvasGroupGlow.DOFade(1.0f, containerAnimDuration / 4.0f));
      seq.Insert(containerAnimDuration * 0.75f, insertedCanvasGroupGlow.DOFade(0.0f, containerAnimDuration / 4.0f));
      seq.Insert(containerAnimDuration, transform.DOPunchScale(new Vector3(0.4f, 0.4f, 0.4f), 0.2f, 3, 1f));
    }

    public void InsertionAnimationCompleted()
    {
      // The battery sound plays only when playBatterySocketSounds is set.
      PlayInsertedBatterySound();
      // Update UI
      UpdateSocketInfo();
    }

    public void AnimateSocketRemoved()
    {
      socketReference.payload!.transform.localScale = Vector3.one;
    }

    public void RemovedAnimationCompleted()
    {
      socketReference.payload!.transform.localScale = Vector3.one;
      containerGroup.localPosition = _containerDefaultPos;

      // Hide the battery, just to make sure it's styaed hidden
      socketReference.payload.Renderer.GetMesh.meshRenderer.enabled = false;

      PlayRemovedBatterySound();
      UpdateSocketInfo();
    }

    public void UpdateSocketInfo()
    {
      // Without a socket the entry shows nothing and never reaches the delayed overload, which
      // reads the socket.
      if (socketReference == null)
      {
        // Set to default state
        icon.enabled = false;
        ammoSlider.gameObject.SetActive(false);
        ammoSlider.color = Color.clear;
        return;
      }
      
      // Make sure the icon is shown again once a socket is assigned
      if(!icon.enabled)
        icon.enabled = true;

      // Bullet sockets show the slider. Battery sockets hide it and reset the payload's texture
      // amount when a payload exists.
      switch (socketReference.type)
      {
        case CarryablesSocket.TYPE.BULLET:
          ammoSlider.gameObject.SetActive(true);
          break;

        case CarryablesSocket.TYPE.BATTERY:
          ammoSlider.gameObject.SetActive(false);
          if (socketReference.payload != null)
          {
            socketReference.payload!.Rigidbody.textureAmount = 1.0f;
          }
          break;
      }

      // startDelay defers the label and slider changes.
      UpdateSocketInfo(startDelay);
    }

    public void UpdateSocketInfo(float delay)
    {
      // Update visuals
      if (ammoAmountLabel != null)
      {
        ammoAmountLabel.color = _defaultLabelColor;
      }

      // Change maximum fill
      if (socketReference.type == CarryablesSocket.TYPE.BULLET)
      {
        // The socket's payload over its maximum. It is compared with _lastFill to choose between a
        // plain label write and an animated slider.
        float currentFill         = (float) socketReference.GetPayload() / socketReference.GetMaxPayload();
        // The slider is set directly to the payload's fraction; for example, 37 of 50 gives 0.74.
        ammoSlider.fillAmount     = ((float)((AmmoPayload) socketReference.payload).ammoAmount / ((AmmoPayload) socketReference.payload).MaxBullets);
        Sequence seq = DOTween.Sequence();

        if(_lastFill == currentFill)
        {
          if (showPercentage == true)
          {
            // The percentage truncates: 37 of 50 shows 74%, and 1 of 3 shows 33%.
            seq.InsertCallback(delay, () => ammoAmountLabel.text = $"{(int) ((float) ((AmmoPayload)socketReference.payload).ammoAmount / ((AmmoPayload)socketReference.payload).MaxBullets * 100)}%");
            return;
          }

          seq.InsertCallback(delay, () => ammoAmountLabel.text = $"{((AmmoPayload)socketReference.payload).ammoAmount}");
          
        }
        else
        {
          // After the delay, any slider tween is killed and a 0.2 second fill tween starts. Its
          // updates rewrite the label from the current fill, so the number moves with the bar.
          seq.InsertCallback(delay, () => {
            ammoSlider.DOKill();
            ammoSlider.DOFillAmount((float)((AmmoPayload) socketReference.payload).ammoAmount / ((AmmoPayload) socketReference.payload).MaxBullets, 0.2f)
            .OnUpdate(() => {
              if (ammoAmountLabel == null)
              {
                return;
              }

              if (showPercentage == true)
              {
                ammoAmountLabel!.text = $"{(int) (ammoSlider.fillAmount * 100)}%";
                return;
              }

              // During the tween the count is fill times MaxBullets, truncated; 0.5 of 50 shows
              // 25.
              ammoAmountLabel!.text = $"{(int) (ammoSlider.fillAmount * ((AmmoPayload) socketReference.payload).MaxBullets)}";
            });
          });
          // SetDelay makes the punch start together with the delayed fill tween.
          seq.Insert(0, ammoSlider.transform.DOPunchScale(Vector3.one, 0.5f, 3, 0.3f).SetDelay(delay));
        }
      }
      else if (socketReference.type == CarryablesSocket.TYPE.BATTERY)
      {
        socketReference.payload!.Rigidbody.textureAmount = 1.0f;
      }
    }

    /// <summary>
    /// Writes the final label: a percentage from the slider fill, or the raw ammoAmount.
    /// </summary>
    public void SliderAnimationCompleted()
    {
      if (showPercentage == true)
      {
        ammoAmountLabel!.text = $"{(int) (ammoSlider.fillAmount * 100.0f)}%";
        return;
      }

      ammoAmountLabel!.text = $"{(int) (((AmmoPayload) socketReference.payload).ammoAmount)}";
    }

    public void SetEmptyLabel()
    {
      if (ammoAmountLabel == null)
      {
        // Just go
        return;
      }

      // Without a socket the bullet layout is used.
      CarryablesSocket.TYPE type = CarryablesSocket.TYPE.BULLET;
      if (socketReference != null)
      {
        type = socketReference.type;
      }
      
      switch (type)
      {
        case CarryablesSocket.TYPE.BULLET:
          // Bullet entries show a red EMPTY label, punch the slider and drain it to zero over 0.2
          // seconds.
          ammoAmountLabel.text = "EMPTY";
          ammoAmountLabel.color = Color.red;

          Sequence seq = DOTween.Sequence();
          seq.Insert(0, ammoSlider.transform.DOPunchScale(Vector3.one, 0.5f, 3, 0.3f));
          seq.Insert(0, ammoSlider.DOFillAmount(0, 0.2f));
          break;

        case CarryablesSocket.TYPE.BATTERY:
          // Battery entries hide the slider and clear the label.
          ammoSlider.gameObject.SetActive(false);
          ammoAmountLabel.text = "";
          break;

        default: break;
      }
    }

    //-----------
    // AUDIO FUNC
    //-----------

    public void PlayInsertedBulletSound()
    {
      // Bullet insert and remove sounds depend on playGatlinSocketSounds. The battery and depleted
      // sounds depend on playBatterySocketSounds.
      if (playGatlinSocketSounds == false)
      {
        return;
      }

      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_Gat_BulletInsert);
    }

    public void PlayRemovedBulletSound()
    {
      if (playGatlinSocketSounds == false)
      {
        return;
      }
      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_Gat_BulletRemove);
    }

    public void PlayInsertedBatterySound()
    {
      if (playBatterySocketSounds == false)
      {
        return;
      }
      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_BC_Insert);
    }

    public void PlayRemovedBatterySound()
    {
      if (playBatterySocketSounds == false)
      {
        return;
      }
      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_BC_Remove);
    }

    public void PlayDepletedSound()
    {
      if (playBatterySocketSounds == false)
      {
        return;
      }
      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_BC_SegmentEmpty);
    }
  }
}
