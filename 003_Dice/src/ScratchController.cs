using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scratch cover: touch or mouse input over the RawImage sets pixel alpha to 0 in the texture.
/// </summary>
[RequireComponent(typeof(RawImage))]
public class ScratchController : MonoBehaviour
{
    [SerializeField]
    private RawImage image;

    [SerializeField]
    private Texture2D texture;
    
    [SerializeField]
	private Transform _particalEffectPos;

    private Texture2D _proceduralTexture;

    private float _width;
    private float _height;
    private bool _isScratching;
    private int scratchSize = 25;
    private Vector2 _textureSize = new Vector2(32, 32);

    public void Start()
    {
        //Ask the image for its bounds, this will be used to create the same capacity of indexes for our array
        var imageCorners = new Vector3[4];
        image.rectTransform.GetLocalCorners(imageCorners);
        // GetLocalCorners goes clockwise from bottom-left, so corners 1 to 2 span the width and
        // corners 0 to 1 span the height.
        _width = Mathf.Abs(imageCorners[2].x - imageCorners[1].x);
        _height = Mathf.Abs(imageCorners[1].y - imageCorners[0].y);

        _textureSize = new Vector2(_width, _height);

        //Create our main texture and assign it to the image.
        _proceduralTexture = new Texture2D(Mathf.FloorToInt(_textureSize.x), Mathf.FloorToInt(_textureSize.y));
        // From here on the serialized texture is the one painted. It must be readable, and its
        // width must equal the rect width for the indices to line up.
        _proceduralTexture = texture;
        image.texture = _proceduralTexture;

        ResetAlpha();
    }
    
    public bool IsScratching {  get { return _isScratching; } }

    public void Update()
    {
        // With a mouse present, touches are never read.
        if (Input.mousePresent)
        {
            _isScratching = false;
            if (image != null && Input.GetMouseButton(0))
            {
                //Ask the image for the mouse position local to it.
                Vector2 uvCoords;
                // A null camera is what RectTransformUtility expects for a Screen Space Overlay
                // canvas.
                if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(image.rectTransform, Input.mousePosition, null, out uvCoords))
                    return;

                //we use the size of the image to convert the local position of the mouse to index in the texture. 
                if (image.rectTransform.rect.Contains(uvCoords))
                {
                    _isScratching = true;
                    _particalEffectPos.localPosition = uvCoords;

                    var index = Vector2ToArrayIndex(uvCoords);
                    PaintAlpha(index);
                }
            }
        }
        else if(image != null && Input.touches.Length > 0)
        {
            //Ask the image for the mouse position local to it.
            Vector2 uvCoords;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(image.rectTransform, Input.GetTouch(0).position, null, out uvCoords))
                return;

            //we use the size of the image to convert the local position of the mouse to index in the texture. 
            if (image.rectTransform.rect.Contains(uvCoords))
            {
                _isScratching = true;
                _particalEffectPos.localPosition = uvCoords;

                var index = Vector2ToArrayIndex(uvCoords);
                PaintAlpha(index);
            }
        }
        else
        {
            _isScratching = false;
        }
    }

    //Convert a local position in the image to an array index, we use the image size to create the ratio we need.
    int Vector2ToArrayIndex(Vector2 position)
    {
        // Local coordinates are centred on the rect, so half the size is added to start at the
        // bottom-left. Rows run bottom-up, as in GetPixels. Width 200 and height 100: (-100,-50)
        // gives 0, and (0,0) gives 100 + 200*50 = 10100.
        var offsetPosition = new Vector2(position.x + _width * 0.5f, position.y + _height * 0.5f);

        var index =
                 Mathf.Floor(Mathf.Floor(offsetPosition.x) + (Mathf.Floor(_width) * Mathf.Floor(offsetPosition.y)));

        return (int)index;
    }

    /// <summary>
    /// Clears alpha at the index, then for each step 1..scratchSize clears the pixels straight up,
    /// down, left and along the diagonals. The whole texture is read, written and uploaded on every
    /// call.
    /// </summary>
    public void PaintAlpha(int index)
    {
        Color[] _pixelArray = _proceduralTexture.GetPixels();

        if (_pixelArray.Length > index)
        {
            //Assign a new alpha value and update the array
            Color color = _pixelArray[index];
            color.a = 0;
            _pixelArray[index] = color;

            if (scratchSize > 1)
            {
                for (int circle = 1; circle <= scratchSize; circle++)
                {
                    //Directly up
                    int index1 = index + (int)(_width * (circle * 1));
                    //Directly down
                    int index2 = index - (int)(_width * (circle * 1));
                    //Directly left
                    int index3 = index - (1 * circle);

                    if (index1 < _pixelArray.Length)
                    {
                        color = _pixelArray[index1];
                        color.a = 0;
                        _pixelArray[index1] = color;
                    }

                    if (index2 >= 0)
                    {
                        color = _pixelArray[index2];
                        color.a = 0;
                        _pixelArray[index2] = color;
                    }

                    // The left step runs only when the column exceeds scratchSize, so it cannot
                    // wrap into the row below.
                    if (index % _width > scratchSize)
                    {
                        color = _pixelArray[index3];
                        color.a = 0;
                        _pixelArray[index3] = color;
                    }

                    for (int l = 0; l < circle; l++)
                    {
                        //Up and Right
                        var aboveIndex = index1 - (int)(_width * (l + 1)) + (l + 1);
                        // Rightward diagonals run only when the column is below _width -
                        // scratchSize, so they do not wrap into the next row.
                        if (aboveIndex >= 0 && aboveIndex < _pixelArray.Length && index % _width < _width - scratchSize)
                        {
                            color = _pixelArray[aboveIndex];
                            color.a = 0;
                            _pixelArray[aboveIndex] = color;
                        }

                        //Down and Left
                        var belowIndex = index2 + (int)(_width * (l + 1)) + (l + 1);
                        if (belowIndex >= 0 && belowIndex < _pixelArray.Length && index % _width < _width - scratchSize)
                        {
                            color = _pixelArray[belowIndex];
                            color.a = 0;
                            _pixelArray[belowIndex] = color;
                        }

                        //Left and Down
                        var pixelDownLeft = index3 + (int)(_width * (l + 1)) + (l + 1);
                        if (pixelDownLeft < _pixelArray.Length && pixelDownLeft >= 0 && index % _width > 1 + scratchSize)
                        {
                            color = _pixelArray[pixelDownLeft];
                            color.a = 0;
                            _pixelArray[pixelDownLeft] = color;
                        }

                        //Left and Up
                        var pixelUpLeft = index3 - (int)(_width * (l + 1)) + (l + 1);
                        if (pixelUpLeft >= 0 && pixelUpLeft < _pixelArray.Length && index % _width > 1 + scratchSize)
                        {
                            color = _pixelArray[pixelUpLeft];
                            color.a = 0;
                            _pixelArray[pixelUpLeft] = color;
                        }
                    }
                }
            }            
        }

        _proceduralTexture.SetPixels(_pixelArray);
        _proceduralTexture.Apply();
    }

    /// <summary>
    /// Makes every pixel opaque again, restoring the full cover.
    /// </summary>
    public void ResetAlpha()
    {
        var _pixelArray = _proceduralTexture.GetPixels();

        for (int i = 0; i < _pixelArray.Length; i++)
        {
            Color color = _pixelArray[i];
            color.a = 1;
            _pixelArray[i] = color;
        }

        _proceduralTexture.SetPixels(_pixelArray);
        _proceduralTexture.Apply();
    }
}
