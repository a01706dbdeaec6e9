USE `{0}`;
-- A random guest number whose alias guestN is still free (027 SignUp).
CREATE PROCEDURE mftNextRandomCompanyId()
BEGIN
  DECLARE n INT DEFAULT FLOOR(10000 + RAND() * 90000);
  WHILE EXISTS (SELECT 1 FROM mftCompany WHERE alias = CONCAT('guest', n)) DO SET n = FLOOR(10000 + RAND() * 90000); END WHILE;
  SELECT n;
END;
