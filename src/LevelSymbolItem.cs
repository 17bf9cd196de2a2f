/*
 * Shows one level marker from a ModelLevelSimpleMessage. bindMessage stores the message and calls
 * Flush, which redraws the id label, the lit or dark body material, the star sprites and the guide
 * particle. Flush reads the stored message, so bindMessage has to run at least once before it.
 * Flush can be called again to refresh the marker after the message changes.
 */
using UnityEngine;
using UnityEngine.UI;

class LevelSymbolItem : MonoBehaviour {
    public SpriteRenderer[] stars;
    public TextMesh num;

    public SkinnedMeshRenderer body;
    public Sprite lightSprite;
    public Sprite darkSprite;
    public Material lightBody;
    public Material darkBody;

    public GameObject guidParticle;

    private ModelLevelSimpleMessage message;

    public void bindMessage(ModelLevelSimpleMessage msg)
    {
        this.message = msg;
        Flush();
    }

    public void Flush()
    {
        num.text = message.id + "";
        // body.materials returns a copy, so each branch also sets the renderer through
        // body.material.
        for (int i = 0; i < body.materials.Length; i++)
        {
            if(message.isOpen)
            {
                body.materials[i] = lightBody;
                body.material = lightBody;
            }
            else
            {
                body.materials[i] = darkBody;
                body.material = darkBody;
            }
            
        }
        
        // With starNumber 2 and three stars, stars 0 and 1 get lightSprite and star 2 gets
        // darkSprite. When starNumber is zero or below, every star is hidden.
        if (message.starNumber>0)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].gameObject.SetActive(true);
                if(i < message.starNumber)
                {
                    stars[i].sprite = lightSprite;
                }
                else
                {
                    stars[i].sprite = darkSprite;
                }
                
            }
        }
        else
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].gameObject.SetActive(false);
            }
        }

        // Only the marker whose id equals the next level to challenge shows the guide particle.
        if(message.id == ModelLevelCompleteManager.instance.NextChallengeLevel())
        {
            guidParticle.SetActive(true);
        }
        else
        {
            guidParticle.SetActive(false);
        }
    }
}
