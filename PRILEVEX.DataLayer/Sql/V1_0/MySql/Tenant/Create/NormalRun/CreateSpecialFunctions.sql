USE `{0}`;
-- ExpirationStatus: NotExpired 0, ExpiresSoon 1, Expired 2, Unknown 3 (NULL), PartiallyExpired 4.
CREATE FUNCTION mftExpirationStatus(l_expirationDate DATETIME, l_remaining INT, l_lowHours FLOAT, l_lowDownloads FLOAT) RETURNS TINYINT UNSIGNED NO SQL
  RETURN IF(l_expirationDate <= NOW() OR l_remaining <= 0, 2, IF(l_expirationDate <= NOW() + INTERVAL l_lowHours HOUR OR l_remaining <= l_lowDownloads, 1, 0));
CREATE FUNCTION mftTransferExpirationStatus(l_filesTransferId BIGINT, l_lowHours FLOAT, l_lowDownloads FLOAT) RETURNS TINYINT UNSIGNED READS SQL DATA
BEGIN
  DECLARE lo, hi INT;
  SELECT MIN(s), MAX(s) INTO lo, hi FROM (SELECT mftExpirationStatus(expirationDate, maxDownloads - usedDownloads, l_lowHours, l_lowDownloads) AS s
    FROM mftFileUsage WHERE filesTransferId = l_filesTransferId AND availabilityState <> 7) x;
  RETURN IF(hi = 2 AND lo < 2, 4, hi);
END;
