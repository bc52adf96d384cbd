/*
 * Plays voice-over clips in response to game events raised by ActionController. Handlers are
 * subscribed in OnEnable and removed in OnDisable, so a disabled controller stays silent and
 * leaves no handlers on the static events. Several clips depend on counters kept in GameSave. Each
 * handler reads its counter before incrementing it, so first-time lines play only once.
 */
using UnityEngine;


public class InGameVoiceOverController : VoiceOverController
{
    private void OnEnable()
    {
        ActionController.OnHeroDead +=OnHeroDead;
        ActionController.OnHeroRevived +=OnHeroRevived;
        ActionController.OnActiveSkillUsed +=OnActiveSkillUsed;
        ActionController.OnMonsterGeneratedMethodEnemy +=OnMonsterGeneratedMethodEnemy;
        ActionController.OnMonsterBeKilledMethodEnemy +=OnMonsterBeKilledMethodEnemy;
        ActionController.OnArtifactPurchased +=OnArtifactPurchased;
    }
       



    private void OnDisable()
    {
        ActionController.OnHeroDead -=OnHeroDead;
        ActionController.OnHeroRevived -=OnHeroRevived;
        ActionController.OnActiveSkillUsed -=OnActiveSkillUsed;
        ActionController.OnMonsterGeneratedMethodEnemy -=OnMonsterGeneratedMethodEnemy;
        ActionController.OnMonsterBeKilledMethodEnemy -=OnMonsterBeKilledMethodEnemy;
        ActionController.OnArtifactPurchased -=OnArtifactPurchased;
    }




    private void OnHeroDead(int n)
    {
        PlayVoiceOverByName("MasterWounded");
    }
       

    private void OnHeroRevived(int n)
    {
        PlayVoiceOverByName("MasterRecovered");
    }
        

    private void OnActiveSkillUsed(int n)
    {
        // Nuke has no clip. Dps picks one of two clips at random, suffixed 0 or 1. Other skills
        // use skillActivate plus n + 1, so n = 2 plays skillActivate3.
        if (n == (int)SkillType.Nuke)
            return;

        if (n == (int)SkillType.Dps)
        {
            int v = Random.Range(0, 100) %2;
            PlayVoiceOverByName("skillActivate1_" + v.ToString());
        }
        else
        {
            PlayVoiceOverByName("skillActivate" + (n + 1));
        }
    }


    private void OnMonsterGeneratedMethodEnemy(Enemy e)
    {
        if (e.IsSkeletor)
        {
            // The count is read before it is incremented below. The first encounter therefore sees
            // 0, and the next seven see 1 to 7 and play the matching numbered line.
            if (GameSave.SkeletorAppearCount == 0)
            {
                PlayVoiceOverByName("First Skeletor encounter");
            }
            else if (GameSave.SkeletorAppearCount <= 7)
            {
                PlayVoiceOverByName("Subsequent Skeletor appearances" + GameSave.SkeletorAppearCount);
            }
            else
            {
                var v = Random.Range(1, 100) %8;
                if (v >= 1 && v<= 7)
                    PlayVoiceOverByName("Subsequent Skeletor appearances" + v);
                else
                    PlayVoiceOverByName("Subsequent Skeletor appearances" + 1);
            }
            GameSave.SkeletorAppearCount++;
        }
    }


    private void OnMonsterBeKilledMethodEnemy(Enemy e)
    {
        if (e.IsSkeletor)
        {
            if (GameSave.SkeletorDefeatCount == 0)
            {
                PlayVoiceOverByName("First time defeat Skeletor");
            }
            GameSave.SkeletorDefeatCount++;
        }
    }

    void OnArtifactPurchased(int n)
    {
        var data = DataCenter.ArtifactDataDic[n];
        if (data.Rarity == (int)RarityType.Rainbow)
        {
            // Counts 0 to 3 play RainbowArtifact1 to RainbowArtifact4. Later purchases are silent
            // but are still counted.
            if (GameSave.RainbowArtifactPurchasedCount <= 3)
            {
                PlayVoiceOverByName("RainbowArtifact" + (GameSave.RainbowArtifactPurchasedCount + 1));
            }
            GameSave.RainbowArtifactPurchasedCount++;
        }
        
    }
}
