namespace ValreFen
{
}
