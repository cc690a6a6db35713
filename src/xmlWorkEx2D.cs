/*
 * Plays a keyframed 2D animation, described by an XML text asset, on the exSprite children of this
 * transform. FillPics parses the XML in one pass. Movie sets fps and size, Image binds child
 * sprites by texture name, AddImage renames image entries to the enclosing Clip id, and AddClip
 * inside Scene records keyframes per track. StartAnimation rebuilds the tracks, resets their
 * cursors and parks every sprite offscreen. Update then steps one frame every 1/fps seconds,
 * snapping sprites at keyframes and interpolating linearly between them, and sets AnimationIsEnd
 * after the last frame.
 */
using System.Xml;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class xmlWorkEx2D : MonoBehaviour
{
    /// <summary>
    /// Per-image animation tracks, taken from picList when Scene is reached; each holds parallel
    /// keyframe arrays indexed by keyFrameNum.
    /// </summary>
    private pic[] pics;
    private string anim;
    [SerializeField]
    private string xmlName;
    /// <summary>
    /// Current frame number, compared against each track's recorded num values and advanced by one
    /// per 1/fps step.
    /// </summary>
    private int frameNum;
    /// <summary>
    /// num of the last Frame element inside Scene; playback stops once frameNum exceeds it.
    /// </summary>
    private int endFrame;
    /// <summary>
    /// Taken from Movie's fps attribute; with 0 the step interval 1/fps is infinite and frames
    /// never advance.
    /// </summary>
    private float fps;

    private float lastFrameTime;
    /// <summary>
    /// Scale factors applied to this transform in the Movie case, derived from the screen aspect
    /// ratio.
    /// </summary>
    private float koefX;
    private float koefY;
    /// <summary>
    /// Movie width and height, used to centre coordinates and to flip y.
    /// </summary>
    private float animWidth;
    private float animHeight;
    /// <summary>
    /// id of the most recent Clip element; AddImage renames the matching image to it so that
    /// AddClip ids can find it.
    /// </summary>
    private string clipId;
    [SerializeField]
    private MonoBehaviour end;
    /// <summary>
    /// Playback flag; Update does nothing until StartAnimation sets it.
    /// </summary>
    private bool start = false;
    /// <summary>
    /// Set by EndAnimation when playback passes endFrame; StartAnimation does not clear it.
    /// </summary>
    public bool AnimationIsEnd = false;

    public void Start()
    {
        StartAnimation();
    }

    public void StartAnimation()
	{
		// Reparses the XML on every call, so all tracks are rebuilt from scratch.
		FillPics();
		
		for (int i = 0; i < pics.Length; i++)
		{
		    // keyFrameNum served as a write cursor in FillPics and is reset here to become the
		    // playback cursor.
		    pics[i].keyFrameNum = 0;		    
		}

        // Sprites stay parked at x = 1000 until a keyframe positions them.
        TakeAwayAllPics();

        frameNum = 0;
        start = true;	

        // Timing starts now, so the first frame step fires after 1/fps seconds.
        lastFrameTime = Time.time;	
    }

    private void EndAnimation()
    {
        start = false;
        AnimationIsEnd = true;
	}

    private void Update()
    {		                
        if (start)
        {            
			// A frame step runs once 1/fps seconds have passed since the last one, e.g. fps 24
			// gives about 0.0417 s; otherwise the else branch interpolates.
			if (Time.time >= lastFrameTime + 1/fps)
			{                           
                for (int i = 0; i < pics.Length; i++)
                {                    
                    // A track reaches a keyframe when the current frame equals its next recorded
                    // frame number.
                    if (frameNum == pics[i].num[pics[i].keyFrameNum])
                    {                        
                        // On any keyframe hit, each track within its range whose next instance
                        // name differs from the previous one, or whose next name is null, is made
                        // fully transparent.
                        for (int j = 0; j < pics.Length; j++)
                        {
							if (pics[j].instance.Length > pics[j].keyFrameNum)
							{
								 if ((frameNum <= pics[j].end && 
                                      pics[j].keyFrameNum > 0 && 
                                      pics[j].instance[pics[j].keyFrameNum] != pics[j].instance[pics[j].keyFrameNum - 1]))
		                        {                       
		                        	pics[j].sprite.color = new Color(1, 1, 1, 0);
		                        }
								else if (pics[j].instance[pics[j].keyFrameNum] == null)
								{
									pics[j].sprite.color = new Color(1, 1, 1, 0);
								}

							}
                        }

		                // Snaps to keyframe values while the frame is within this track's last
		                // keyframe; y is flipped against animHeight, and depth is negated into z.
		                if (frameNum <= pics[i].end)
						{                            					
							Vector3 pos = MyScreenToWorldPoint(pics[i].x[pics[i].keyFrameNum], animHeight - pics[i].y[pics[i].keyFrameNum], -pics[i].depth[pics[i].keyFrameNum]);
						    pics[i].transform.localPosition = pos;
							
							// width, height and alpha are stored as percentages: 100 gives scale 1
							// or full opacity.
							pics[i].transform.localScale = new Vector3(pics[i].width[pics[i].keyFrameNum] / 100, pics[i].height[pics[i].keyFrameNum] / 100, 1);
							// Rotation is read in radians, converted to degrees and negated.
							pics[i].transform.rotation = Quaternion.Euler(0, 0, -pics[i].rotation[pics[i].keyFrameNum]*180/Mathf.PI);

                            pics[i].sprite.color = new Color(1, 1, 1, pics[i].alpha[pics[i].keyFrameNum] / 100);						    
						}	

		                // Advances this track's cursor and restarts its interpolation clock from
		                // this step.
		                pics[i].keyFrameNum++;
                        pics[i].lastKeyFrameTime = Time.time;
					}										
				}		
							
				frameNum++;
				lastFrameTime = Time.time;

				// Stops after frame endFrame has been stepped, e.g. endFrame 10 ends when frameNum
				// becomes 11.
				if (frameNum > endFrame)
				{
					EndAnimation();										
				}
			}
			else
			{				
				for (int i = 0; i < pics.Length; i++)
				{          		    		
		    		// Between keyframes, only tracks whose previous and next keyframes share an
		    		// instance name are tweened; the others hold their last snapped state.
		    		if (frameNum <= pics[i].end && pics[i].keyFrameNum > 0 && pics[i].instance[pics[i].keyFrameNum] == pics[i].instance[pics[i].keyFrameNum - 1])
	                {                    
						// Each property goes from keyframe k-1 to k over (num[k] - num[k-1]) / fps
						// seconds, measured from lastKeyFrameTime; depth is not interpolated.
						Vector3 pos = MyScreenToWorldPoint
						    (LerpByTime
						    (pics[i].x[pics[i].keyFrameNum - 1], 
						    pics[i].x[pics[i].keyFrameNum], 
						    (pics[i].num[pics[i].keyFrameNum] - pics[i].num[pics[i].keyFrameNum - 1])/fps, 
						    Time.time - pics[i].lastKeyFrameTime), 

						    animHeight - LerpByTime
						    (pics[i].y[pics[i].keyFrameNum - 1], 
						    pics[i].y[pics[i].keyFrameNum], 
						    (pics[i].num[pics[i].keyFrameNum] - pics[i].num[pics[i].keyFrameNum - 1])/fps, 
						    Time.time - pics[i].lastKeyFrameTime), 

						    -pics[i].depth[pics[i].keyFrameNum]);						
									
					    pics[i].transform.localPosition = pos;
					    
				
					    pics[i].transform.localScale = new Vector3(LerpByTime
						    (pics[i].width[pics[i].keyFrameNum - 1], 
						    pics[i].width[pics[i].keyFrameNum], 
						    (pics[i].num[pics[i].keyFrameNum] - pics[i].num[pics[i].keyFrameNum - 1])/fps, 
						    Time.time - pics[i].lastKeyFrameTime) / 100, 
						
						    LerpByTime
						    (pics[i].height[pics[i].keyFrameNum - 1], 
						    pics[i].height[pics[i].keyFrameNum], 
						    (pics[i].num[pics[i].keyFrameNum] - pics[i].num[pics[i].keyFrameNum - 1])/fps, 
						    Time.time - pics[i].lastKeyFrameTime) / 100, 
						    1);
						    	
					    pics[i].transform.rotation = Quaternion.Euler(0, 0, -(LerpByTime
						    (pics[i].rotation[pics[i].keyFrameNum - 1], 
						    pics[i].rotation[pics[i].keyFrameNum], 
						    (pics[i].num[pics[i].keyFrameNum] - pics[i].num[pics[i].keyFrameNum - 1])/fps, 
						    Time.time - pics[i].lastKeyFrameTime) * 180 / (Mathf.PI)));


					    pics[i].sprite.color = new Color(1, 1, 1, LerpByTime
						    (pics[i].alpha[pics[i].keyFrameNum - 1], 
						    pics[i].alpha[pics[i].keyFrameNum], 
						    (pics[i].num[pics[i].keyFrameNum] - pics[i].num[pics[i].keyFrameNum - 1])/fps, 
						    Time.time - pics[i].lastKeyFrameTime) / 100);    
											    
	                }
		    	
				}
			}
        }
    }

	/// <summary>
	/// Shifts XML coordinates so that the animation centre maps to the local origin, e.g. with
	/// animWidth 800, x 400 gives 0; the divisor is fixed at 1.
	/// </summary>
	private Vector3 MyScreenToWorldPoint(float x, float y, float z)
	{
		float nativeWidth = 1f;
		Vector3 res = new Vector3((x - animWidth / 2) / nativeWidth, (y - animHeight / 2) / nativeWidth, z);
		
		return res;
	}	

    /// <summary>
    /// Linear interpolation clamped at the end value: start 0, end 10, duration 2 and fromStart 0.5
    /// give 2.5, and any fromStart above 2 gives 10.
    /// </summary>
    private float LerpByTime(float start, float end, float duration, float fromStart)
    {
        if (fromStart > duration)
        {
            fromStart = duration;
        }
		        
        float res = start + fromStart  * (end - start) / duration;
        return res;
    }

    private void TakeAwayAllPics()
    {
        for (int i = 0; i < pics.Length; i++)
        {
            pics[i].transform.localPosition = new Vector3(1000, 0, 0);          
        }
    }

    /// <summary>
    /// Mutable struct: writes through pics[j] change the array element in place, but list items
    /// must be removed, changed and re-added, as AddImage does.
    /// </summary>
    public struct pic
    {        
        public Transform transform;
        public string name;
        public string[] instance;
        public int[] num;
        public int end;
        public float[] x;
        public float[] y;
        public float[] width;
        public float[] height;
        public float widthOrig;
        public float heightOrig;
        public float[] rotation;
        public int[] depth;
        public float[] alpha;

        public exSprite sprite;
        public int keyFrameNum;
        public float lastKeyFrameTime;

        /// <summary>
        /// Each keyframe array gets arrayLength slots, the count of Frame tags after Scene, which
        /// bounds how many keyframes one track can record.
        /// </summary>
        public pic(int arrayLength)
        {            
            transform = null;
            name = string.Empty;
            num = new int[arrayLength];
            instance = new string[arrayLength];
            end = 0;
            x = new float[arrayLength];
            y = new float[arrayLength];           
            width = new float[arrayLength];
            height = new float[arrayLength];
            widthOrig = 0;
            heightOrig = 0;
            rotation = new float[arrayLength];
            depth = new int[arrayLength];
            alpha = new float[arrayLength];
            sprite = null;
            keyFrameNum = 0;
            lastKeyFrameTime = 0;            
		}
    }

	private static Dictionary<string, int> am;

    private void FillPics()
    {        
        // Loads the asset by xmlName from the XML_Animations/XML folder under Resources.
        TextAsset textAs = (TextAsset)Resources.Load("XML_Animations/XML/" + xmlName, typeof(TextAsset));
        string text = textAs.text;



		// Counts Frame tags from the first Scene tag onward; each pass cuts the string just past
		// the tag it found.
		string buf = text;
		int arrayLength = 0;
		buf = buf.Substring(buf.IndexOf("<Scene"));
		while (buf.Contains("<Frame"))
		{			
			arrayLength++;
			buf = buf.Substring(buf.IndexOf("<Frame ") + 6);
		}
        
        List<pic> picList = new List<pic>();

        bool ScanSceneNodes = false;
        using (StringReader sr = new StringReader(text))
        {
            using (XmlTextReader reader = new XmlTextReader(sr))
            {		           
		        // Element order matters: Movie and Image must come before AddImage, and AddImage
		        // before Scene, because Scene copies picList into pics and AddClip searches only
		        // pics.
		        while (reader.Read())
                {                    
                    if (reader.IsStartElement())
                    {                        
						switch (reader.Name)
						{
						case "Clip":	
							clipId = reader.GetAttribute("id");							
							break;
							
						// Renames the first image whose id matches to the current Clip id.
						case "AddImage":	
							pic[] p2 = picList.ToArray();
							
							for (int j = 0; j < p2.Length; j++)
							{
								if (p2[j].name == reader.GetAttribute("id"))
								{
									picList.Remove(p2[j]);
									p2[j].name = clipId;
									picList.Add(p2[j]);
									break;
								}
							}
							break;
							
						case "Scene":							
							// Image entries read after this point go only to picList and are not
							// played.
							ScanSceneNodes = true;	                                            
							pics = picList.ToArray();
							break;
	
						case "Frame":                        
							if (ScanSceneNodes)
							{							    
								// Each Frame inside Scene updates endFrame, so later AddClip
								// keyframes take this frame number and the final value is the last
								// frame.
								endFrame = int.Parse(reader.GetAttribute("num"));
							}					
							break;
	
						case "AddClip":                        
							if(ScanSceneNodes)
							{
							    for (int j = 0; j < pics.Length; j++)
							    {
									if(pics[j].name == reader.GetAttribute("id"))
									{																			
										// keyFrameNum is the write cursor here, and StartAnimation
										// resets it afterwards.
										int k = pics[j].keyFrameNum;
										pics[j].x[k] = float.Parse(reader.GetAttribute("x"), System.Globalization.CultureInfo.InvariantCulture);
										pics[j].y[k] = float.Parse(reader.GetAttribute("y"), System.Globalization.CultureInfo.InvariantCulture);
										pics[j].width[k] = float.Parse(reader.GetAttribute("width"), System.Globalization.CultureInfo.InvariantCulture);
										pics[j].height[k] = float.Parse(reader.GetAttribute("height"), System.Globalization.CultureInfo.InvariantCulture);
										pics[j].rotation[k] = float.Parse(reader.GetAttribute("rotation"), System.Globalization.CultureInfo.InvariantCulture);
										pics[j].depth[k] = int.Parse(reader.GetAttribute("Depth"));
										pics[j].alpha[k] = float.Parse(reader.GetAttribute("alpha"), System.Globalization.CultureInfo.InvariantCulture);
										pics[j].instance[k] = reader.GetAttribute("name");
										pics[j].num[k] = endFrame;		

					                    // end keeps the last frame at which this track had a
					                    // keyframe.
					                    pics[j].end = endFrame;
					                    pics[j].keyFrameNum++;
									    break;
									}
								}                            		    
                            }
							break;
	
						case "Image":
							pic p = new pic(arrayLength);
							p.name = reader.GetAttribute("id");
							// Binds the image to the first child whose exSprite current element
							// name equals the path after its first slash, e.g. path anim/leg.png
							// matches leg.png; if none match, transform and sprite stay null.
							foreach(Transform tr in transform)
							{
								string spriteCurrentTextureName = tr.gameObject.GetComponent<exSprite>().GetCurrentElement().name;
								if (spriteCurrentTextureName == reader.GetAttribute("path").Substring(reader.GetAttribute("path").IndexOf("/") + 1))
								{
									p.transform = tr;
									p.sprite = p.transform.GetComponent<exSprite>();
									break;
								}
							}
		
							picList.Add(p);
							break;
	
						case "Movie":                        
							fps = float.Parse(reader.GetAttribute("fps"), System.Globalization.CultureInfo.InvariantCulture);
							animWidth = float.Parse(reader.GetAttribute("width"), System.Globalization.CultureInfo.InvariantCulture);
							animHeight = float.Parse(reader.GetAttribute("height"), System.Globalization.CultureInfo.InvariantCulture);
							// Scales x by 0.75 times the screen aspect ratio, e.g. 1920x1080 gives
							// about 1.333.
							koefX = 0.75f * ((float)Screen.width / (float)Screen.height);
							koefY = 1;
                            
												
							transform.localScale = new Vector3(koefX, koefY, 1);
							break;                              
                        }                        
                    }
                }
            }
        }
    }
 }
